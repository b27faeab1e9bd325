// Stand-in for Xamarin.Android's Java.Lang.Throwable: a .NET exception with a fake JNI handle; no Java VM.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of the Java-bound exceptions: a System.Exception with a fake JNI handle.</summary>
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public partial class Throwable : System.Exception, IJavaObject, IDisposable
    {
        IntPtr handle;

        public Throwable()
        {
            SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        }

        public Throwable(string message) : base(message)
        {
            SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        }

        public Throwable(string message, System.Exception cause) : base(message, cause)
        {
            SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        /// <summary>The fake JNI handle: non-zero while alive, zero once disposed.</summary>
        public IntPtr Handle
        {
            get { return handle; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return typeof(Throwable); }
        }

        /// <summary>Sets the handle; a zero handle gets a fresh one, since every live object has one.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Object.Forget(handle);
            handle = value == IntPtr.Zero ? Object.NewHandle() : value;
            Object.Remember(handle, this);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Object.Forget(handle);
            handle = IntPtr.Zero;
        }
    }
}
