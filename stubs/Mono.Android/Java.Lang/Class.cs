// Stand-in for Xamarin.Android's Java.Lang.Class: no Java VM here.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>A Java class object.</summary>
    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed partial class Class : Object
    {
        public Class(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
