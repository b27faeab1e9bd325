// Stand-in for Android.Graphics.Drawables.ColorDrawable: a solid colour.
namespace Android.Graphics.Drawables
{
    /// <summary>A drawable of one colour.</summary>
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
