// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.GraphRequest: there is no Facebook
// here; executing a request logs it and answers nothing.
using System;
using Android.OS;
using Android.Runtime;
using Org.Json;

namespace Xamarin.Facebook
{
    /// <summary>A request to the Graph API.</summary>
    public class GraphRequest : Java.Lang.Object
    {
        /// <summary>Told the JSON answer of a "me" request.</summary>
        public interface IGraphJSONObjectCallback : IJavaObject
        {
            void OnCompleted(JSONObject obj, GraphResponse response);
        }

        public Bundle Parameters { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
        {
            return new GraphRequest();
        }

        public void ExecuteAsync()
        {
            Console.Error.WriteLine("Facebook GraphRequest: me (not sent)");
        }
    }
}
