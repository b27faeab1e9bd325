// Stand-in for Xamarin.Android's Java.IO.IOException: no Java VM here.
using System;
using Android.Runtime;

namespace Java.IO
{
    /// <summary>Java's I/O exception, as a .NET exception.</summary>
    [Register("java/io/IOException", DoNotGenerateAcw = true)]
    public partial class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }

        public IOException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
