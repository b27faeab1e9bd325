// Stand-in for Android.Webkit.WebViewClient: told when a page has loaded.
namespace Android.Webkit
{
    /// <summary>Receives a web view's page events.</summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
