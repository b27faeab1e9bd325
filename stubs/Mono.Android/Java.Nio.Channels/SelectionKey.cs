// Stand-in for Xamarin.Android's Java.Nio.Channels.SelectionKey: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Java.Nio.Channels
{
    /// <summary>Java's selection key, as the bindings pass it along.</summary>
    [Register("java/nio/channels/SelectionKey", DoNotGenerateAcw = true)]
    public abstract partial class SelectionKey : Java.Lang.Object
    {
        public SelectionKey(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
