// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.Login.Widget namespace: type only.
namespace Xamarin.Facebook.Login.Widget
{
    /// <summary>Facebook's login button (imported, not used).</summary>
    public class LoginButton : Java.Lang.Object
    {
    }
}
