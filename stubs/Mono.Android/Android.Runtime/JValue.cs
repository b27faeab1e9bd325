// Stand-in for Xamarin.Android's Android.Runtime.JValue: a JNI argument, kept but never sent to Java.
using System;

namespace Android.Runtime
{
    /// <summary>One argument of a JNI call.</summary>
    public struct JValue
    {
        public static JValue Zero = new JValue(IntPtr.Zero);

        public JValue(IntPtr value)
        {
            Value = value;
            Number = 0;
        }

        public JValue(IJavaObject value)
        {
            Value = value == null ? IntPtr.Zero : value.Handle;
            Number = 0;
        }

        public JValue(bool value)
        {
            Value = IntPtr.Zero;
            Number = value ? 1 : 0;
        }

        public JValue(int value)
        {
            Value = IntPtr.Zero;
            Number = value;
        }

        public JValue(long value)
        {
            Value = IntPtr.Zero;
            Number = value;
        }

        /// <summary>The object handle passed, if any.</summary>
        public IntPtr Value { get; }

        /// <summary>The number passed, if any.</summary>
        public long Number { get; }
    }
}
