// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.FacebookException.
namespace Xamarin.Facebook
{
    /// <summary>An error reported by the Facebook SDK.</summary>
    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message) : base(message)
        {
        }
    }
}
