// Stand-in for Xamarin.Android's Java.Nio.Channels.SocketChannel: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Java.Nio.Channels
{
    /// <summary>Java's socket channel, as the bindings pass it along.</summary>
    [Register("java/nio/channels/SocketChannel", DoNotGenerateAcw = true)]
    public abstract partial class SocketChannel : Java.Lang.Object
    {
        public SocketChannel(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
