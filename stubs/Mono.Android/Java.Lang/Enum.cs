// Stand-in for Xamarin.Android's Java.Lang.Enum: no Java VM here.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of the Java enum classes the bindings wrap.</summary>
    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract partial class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
