// Stand-in for Xamarin.Android's Javax.Net.Ssl.SSLContext: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Javax.Net.Ssl
{
    /// <summary>Java's SSL context, as the bindings pass it along.</summary>
    [Register("javax/net/ssl/SSLContext", DoNotGenerateAcw = true)]
    public partial class SSLContext : Java.Lang.Object
    {
        public SSLContext(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
