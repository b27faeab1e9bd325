// Stand-in for Xamarin.Android's Java.Util.Concurrent.IExecutorService: type only, no Java VM here.
using Android.Runtime;

namespace Java.Util.Concurrent
{
    /// <summary>Java's executor service, as the bindings pass it along.</summary>
    [Register("java/util/concurrent/ExecutorService", "", "Java.Util.Concurrent.IExecutorServiceInvoker")]
    public partial interface IExecutorService : IJavaObject
    {
    }
}
