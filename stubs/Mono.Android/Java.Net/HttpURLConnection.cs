// Stand-in for Xamarin.Android's Java.Net.HttpURLConnection: a GET through .NET's HttpClient.
using System;
using System.IO;
using System.Net.Http;
using Android.Runtime;

namespace Java.Net
{
    /// <summary>An HTTP connection: Connect downloads the response body.</summary>
    [Register("java/net/HttpURLConnection", DoNotGenerateAcw = true)]
    public partial class HttpURLConnection : URLConnection
    {
        Stream body;

        public HttpURLConnection(Uri url) : base(url)
        {
        }

        public override Stream InputStream
        {
            get
            {
                Connect();
                return body;
            }
        }

        /// <summary>Downloads the body (once); a failed request throws, as Java's connection does.</summary>
        public override void Connect()
        {
            if (body != null)
            {
                return;
            }
            using (HttpClient client = new HttpClient())
            {
                int timeout = ConnectTimeout + ReadTimeout;
                if (timeout > 0)
                {
                    client.Timeout = TimeSpan.FromMilliseconds(timeout);
                }
                body = new MemoryStream(client.GetByteArrayAsync(Url).GetAwaiter().GetResult());
            }
        }
    }
}
