// Stand-in for Android.Views.Display: the stand-in phone's screen, sized by its DisplayMetrics.
using Android.Graphics;

namespace Android.Views
{
    /// <summary>The screen.</summary>
    public class Display : Java.Lang.Object
    {
        /// <summary>Writes the screen size in pixels into the point.</summary>
        public void GetSize(Point outSize)
        {
            outSize.X = Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels;
            outSize.Y = Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels;
        }
    }
}
