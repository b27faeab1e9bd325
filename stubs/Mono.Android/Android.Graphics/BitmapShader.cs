// Stand-in for Android.Graphics.BitmapShader: keeps its bitmap, which Canvas.DrawRoundRect paints.
namespace Android.Graphics
{
    /// <summary>A shader that paints a bitmap.</summary>
    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }
    }
}
