// Stand-in for the Facebook C# SDK's Facebook.FacebookClient: there is no Facebook here; every Graph
// request is logged and answered with an empty object.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Facebook
{
    /// <summary>A client of the Facebook Graph API, signed in with an access token or not.</summary>
    public class FacebookClient
    {
        readonly string accessToken;

        public FacebookClient()
        {
        }

        public FacebookClient(string accessToken)
        {
            this.accessToken = accessToken;
        }

        public Task<object> GetTaskAsync(string path)
        {
            return GetTaskAsync(path, null, CancellationToken.None);
        }

        /// <summary>GET path with the given query parameters; the answer is a JsonObject.</summary>
        public Task<object> GetTaskAsync(string path, object parameters, CancellationToken cancellationToken)
        {
            Console.Error.WriteLine("Facebook Graph: GET " + path + (accessToken == null ? " (no token)" : ""));
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult<object>(new JsonObject());
        }
    }
}
