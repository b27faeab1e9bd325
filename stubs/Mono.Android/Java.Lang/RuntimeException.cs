// Stand-in for Xamarin.Android's Java.Lang.RuntimeException: no Java VM here.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Java's RuntimeException, as a .NET exception.</summary>
    [Register("java/lang/RuntimeException", DoNotGenerateAcw = true)]
    public partial class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        public RuntimeException(string message, System.Exception cause) : base(message, cause)
        {
        }

        public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
