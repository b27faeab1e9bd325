// Plain stand-in for the maker's texture loader: decodes a photo into a bitmap of the canvas size
// (centre-cropped), which the GL stand-in keeps as the texture.
using System;
using Android.Graphics;
using Zaltenex.OpenGL;

namespace Zaltenex.QuavorixSDK.IO
{
    /// <summary>Loads photos as textures of a fixed size.</summary>
    public class TextureLoader_android
    {
        readonly int width;
        readonly int height;

        public TextureLoader_android(int width, int height)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
        }

        /// <summary>The photo as a width x height texture, or null when the file cannot be decoded.</summary>
        public Texture Load(string path)
        {
            // The photo is decoded at the smallest power-of-two reduction that still covers the texture.
            var bounds = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, bounds);
            int sample = 1;
            while (bounds.OutWidth / (sample * 2) >= width && bounds.OutHeight / (sample * 2) >= height)
            {
                sample *= 2;
            }
            Bitmap photo = BitmapFactory.DecodeFile(path, new BitmapFactory.Options { InSampleSize = sample });
            if (photo == null)
            {
                return null;
            }
            float scale = Math.Max((float)width / photo.Width, (float)height / photo.Height);
            int scaledWidth = Math.Max(width, (int)Math.Ceiling(photo.Width * scale));
            int scaledHeight = Math.Max(height, (int)Math.Ceiling(photo.Height * scale));
            Bitmap scaled = Bitmap.CreateScaledBitmap(photo, scaledWidth, scaledHeight, true);
            photo.Recycle();
            Bitmap cropped = Bitmap.CreateBitmap(scaled, (scaledWidth - width) / 2, (scaledHeight - height) / 2, width, height);
            scaled.Recycle();
            return new Texture(cropped);
        }
    }
}
