// Stand-in for Android.Graphics.Drawables.Drawable: keeps its colour filter; nothing is drawn.
namespace Android.Graphics.Drawables
{
    /// <summary>Base of everything that can be drawn as a view's background or image.</summary>
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The filter colour set by SetColorFilter, or null.</summary>
        public Color? ColorFilter { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = color;
        }

        public void ClearColorFilter()
        {
            ColorFilter = null;
        }
    }
}
