// Stand-in for Xamarin.Android's Java.Lang.Reflect.Modifier: type only, so that `using Java.Lang.Reflect;` resolves.
using System;
using Android.Runtime;

namespace Java.Lang.Reflect
{
    /// <summary>Java's member-modifier helpers; nothing calls them here.</summary>
    [Register("java/lang/reflect/Modifier", DoNotGenerateAcw = true)]
    public partial class Modifier : Java.Lang.Object
    {
        public Modifier(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
