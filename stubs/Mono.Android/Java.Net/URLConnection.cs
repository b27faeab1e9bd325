// Stand-in for Xamarin.Android's Java.Net.URLConnection: timeouts and the response stream.
using System;
using System.IO;
using Android.Runtime;

namespace Java.Net
{
    /// <summary>A connection to a URL.</summary>
    [Register("java/net/URLConnection", DoNotGenerateAcw = true)]
    public abstract partial class URLConnection : Java.Lang.Object
    {
        protected URLConnection(Uri url)
        {
            Url = url;
        }

        /// <summary>The address connected to.</summary>
        public Uri Url { get; }

        /// <summary>Connect time-out in milliseconds; 0 means none.</summary>
        public int ConnectTimeout { get; set; }

        /// <summary>Read time-out in milliseconds; 0 means none.</summary>
        public int ReadTimeout { get; set; }

        /// <summary>The response body; connects first when needed.</summary>
        public abstract Stream InputStream { get; }

        public abstract void Connect();
    }
}
