// Stand-in for Xamarin.Android's Java.Nio.ByteBuffer: type only, no Java VM here.
using System;
using Android.Runtime;

namespace Java.Nio
{
    /// <summary>Java's byte buffer, as the bindings pass it along.</summary>
    [Register("java/nio/ByteBuffer", DoNotGenerateAcw = true)]
    public abstract partial class ByteBuffer : Java.Lang.Object
    {
        public ByteBuffer(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
