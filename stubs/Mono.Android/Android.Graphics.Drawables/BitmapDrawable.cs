// Stand-in for Android.Graphics.Drawables.BitmapDrawable: holds a bitmap.
namespace Android.Graphics.Drawables
{
    /// <summary>A drawable showing a bitmap.</summary>
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }
    }
}
