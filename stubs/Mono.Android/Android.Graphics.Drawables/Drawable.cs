// Stand-in for Android.Graphics.Drawables.Drawable: keeps its bounds and colour filter.
namespace Android.Graphics.Drawables
{
    /// <summary>Base of everything that can be drawn as a view's background or image.</summary>
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The filter colour set by SetColorFilter, or null.</summary>
        public Color? ColorFilter { get; private set; }

        public Rect Bounds { get; set; } = new Rect();

        public virtual int Alpha { get; set; } = 255;

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = color;
        }

        public void ClearColorFilter()
        {
            ColorFilter = null;
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
        }

        /// <summary>Draws onto the canvas; a plain drawable draws nothing.</summary>
        public virtual void Draw(Canvas canvas)
        {
        }

        public virtual void InvalidateSelf()
        {
        }
    }
}
