// Stand-in for the Facebook Android SDK binding's Xamarin.Facebook.GraphResponse: type only.
namespace Xamarin.Facebook
{
    /// <summary>The answer to a GraphRequest.</summary>
    public class GraphResponse : Java.Lang.Object
    {
    }
}
