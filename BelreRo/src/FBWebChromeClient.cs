/*
 * Reports a WebView's loading progress through its parent activity. The activity title shows the
 * percentage and the window progress bar is updated; at 100 the title becomes the page URL.
 */
using Android.Webkit;
using Android.App;

namespace BelreRo
{
    public class FBWebChromeClient : WebChromeClient
    {
        Activity mParentActivity;

        public FBWebChromeClient(Activity parentActivity)
        {
            mParentActivity = parentActivity;
        }

        public override void OnProgressChanged(WebView view, int newProgress)
        {
            mParentActivity.Title = string.Format("Loading {0}%", newProgress);
            // Scales 0–100 to the activity's 0–10000 progress range, so 42 becomes 4200.
            mParentActivity.SetProgress(newProgress * 100);

            if (newProgress == 100)
            {
                mParentActivity.Title = view.Url;
            }
        }
    }
}
