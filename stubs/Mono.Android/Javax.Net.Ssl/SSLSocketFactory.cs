// Stand-in for Xamarin.Android's Javax.Net.Ssl.SSLSocketFactory: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Javax.Net.Ssl
{
    /// <summary>Java's SSL socket factory, as the bindings pass it along.</summary>
    [Register("javax/net/ssl/SSLSocketFactory", DoNotGenerateAcw = true)]
    public abstract partial class SSLSocketFactory : Java.Lang.Object
    {
        public SSLSocketFactory(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
