// Stand-in for Xamarin.Android's Android.Runtime.IJavaObject: no Java VM here.
using System;

namespace Android.Runtime
{
    /// <summary>A .NET object that stands for a Java object, named by its handle.</summary>
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
