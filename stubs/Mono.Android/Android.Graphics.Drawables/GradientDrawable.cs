// Stand-in for Android.Graphics.Drawables.GradientDrawable: keeps its shape settings.
namespace Android.Graphics.Drawables
{
    /// <summary>A rounded rectangle with a fill colour and a stroke.</summary>
    public class GradientDrawable : Drawable
    {
        public float CornerRadius { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public Color Color { get; private set; }

        public void SetCornerRadius(float radius)
        {
            CornerRadius = radius;
        }

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetColor(int argb)
        {
            Color = new Color(argb);
        }
    }
}
