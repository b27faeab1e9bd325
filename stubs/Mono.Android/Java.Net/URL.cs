// Stand-in for Xamarin.Android's Java.Net.URL: an address whose connection reads through .NET's HttpClient.
using System;
using Android.Runtime;

namespace Java.Net
{
    /// <summary>A web address.</summary>
    [Register("java/net/URL", DoNotGenerateAcw = true)]
    public sealed partial class URL : Java.Lang.Object
    {
        readonly string spec;

        public URL(string spec)
        {
            this.spec = spec;
        }

        /// <summary>An HTTP connection to this address, not yet connected.</summary>
        public URLConnection OpenConnection()
        {
            return new HttpURLConnection(new Uri(spec));
        }

        public override string ToString()
        {
            return spec;
        }
    }
}
