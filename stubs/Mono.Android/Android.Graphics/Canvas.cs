// Stand-in for Android.Graphics.Canvas: draws bitmaps into a bitmap with ImageSharp.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    /// <summary>Draws into a bitmap.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }

        /// <summary>Copies the src part of the bitmap, scaled, into dst.</summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
            src = src ?? new Rect(0, 0, bitmap.Width, bitmap.Height);
            var srcRect = Rectangle.Intersect(new Rectangle(src.Left, src.Top, src.Width(), src.Height()), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            var dstRect = new Rectangle(dst.Left, dst.Top, dst.Width(), dst.Height());
            if (srcRect.Width <= 0 || srcRect.Height <= 0 || dst.Width() <= 0 || dst.Height() <= 0 || !dstRect.IntersectsWith(new Rectangle(0, 0, Width, Height)))
            {
                return;
            }
            using (var part = bitmap.Image.Clone(c => c.Crop(srcRect).Resize(dst.Width(), dst.Height())))
            {
                Bitmap.Image.Mutate(c => c.DrawImage(part, new SixLabors.ImageSharp.Point(dst.Left, dst.Top), 1f));
            }
        }

        /// <summary>Fills the rectangle with the paint's shader bitmap or colour (corners are not rounded).</summary>
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
            var dst = new Rect((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
            var shader = paint.Shader as BitmapShader;
            if (shader != null)
            {
                // The shader bitmap is stretched to the rectangle, whereas Android paints a
                // BitmapShader at its own size and repeats it by its tile modes.
                DrawBitmap(shader.Bitmap, null, dst, paint);
                return;
            }
            var color = new Rgba32(paint.Color.R, paint.Color.G, paint.Color.B, paint.Color.A);
            var image = Bitmap.Image;
            for (int y = Math.Max(0, dst.Top); y < Math.Min(image.Height, dst.Bottom); y++)
            {
                for (int x = Math.Max(0, dst.Left); x < Math.Min(image.Width, dst.Right); x++)
                {
                    // Pixels are overwritten, not blended, so a translucent colour replaces what
                    // lies beneath, unlike Android's default drawing.
                    image[x, y] = color;
                }
            }
        }
    }
}
