// Stand-in for Android.Webkit.WebChromeClient: told of a page's loading progress.
namespace Android.Webkit
{
    /// <summary>Receives a web view's loading progress.</summary>
    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress)
        {
        }
    }
}
