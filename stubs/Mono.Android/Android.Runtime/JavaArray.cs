// Stand-in for Xamarin.Android's Android.Runtime.JavaArray<T>: arrays are .NET arrays kept by JNIEnv.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>A Java array seen as a .NET list.</summary>
    public sealed class JavaArray<T>
    {
        /// <summary>The array JNIEnv.NewArray made for this handle, or null.</summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return JNIEnv.GetArray<T>(handle);
        }
    }
}
