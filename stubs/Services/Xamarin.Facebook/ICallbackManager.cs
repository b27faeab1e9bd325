// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.ICallbackManager.
using Android.Content;
using Android.Runtime;

namespace Xamarin.Facebook
{
    /// <summary>Takes the activity results of the Facebook screens and hands them to the registered callbacks.</summary>
    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }
}
