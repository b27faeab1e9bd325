// Stand-in for Xamarin.Android's Android.Runtime.Extensions: no Java VM, so a cast is a .NET cast.
namespace Android.Runtime
{
    /// <summary>Casts between bound Java types.</summary>
    public static class Extensions
    {
        /// <summary>The same object as TResult, or default when it is not one.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return instance as TResult;
        }
    }
}
