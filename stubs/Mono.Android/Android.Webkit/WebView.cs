// Stand-in for Android.Webkit.WebView: there is no browser engine; loading a URL keeps it and
// reports the page as loaded at once (progress 100).
using Android.Content;
using Android.Util;

namespace Android.Webkit
{
    /// <summary>Shows a web page (here: keeps its URL).</summary>
    public class WebView : Android.Views.View
    {
        WebChromeClient chromeClient;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The URL loaded last, or null.</summary>
        public string Url { get; private set; }

        public void SetWebChromeClient(WebChromeClient client)
        {
            chromeClient = client;
        }

        public void LoadUrl(string url)
        {
            Url = url;
            if (chromeClient != null)
            {
                chromeClient.OnProgressChanged(this, 100);
            }
        }
    }
}
