// Stand-in for Xamarin.Android's Java.Lang.Exception: no Java VM here.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Java's Exception, as a .NET exception.</summary>
    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public partial class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(string message, System.Exception cause) : base(message, cause)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
