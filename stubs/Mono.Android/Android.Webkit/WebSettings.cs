// Stand-in for Android.Webkit.WebSettings: keeps the settings.
namespace Android.Webkit
{
    /// <summary>A web view's settings.</summary>
    public class WebSettings : Java.Lang.Object
    {
        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }
    }
}
