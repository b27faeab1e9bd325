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
        public TextureLoader_android(int width, int height)
        {
            Width = Math.Max(1, width);
            Height = Math.Max(1, height);
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>The photo as a Width x Height texture, or null when the file cannot be decoded.</summary>
        public Texture Load(string path)
        {
            Bitmap photo = BitmapFactory.DecodeFile(path);
            if (photo == null)
            {
                return null;
            }
            float scale = Math.Max((float)Width / photo.Width, (float)Height / photo.Height);
            int scaledWidth = Math.Max(Width, (int)Math.Ceiling(photo.Width * scale));
            int scaledHeight = Math.Max(Height, (int)Math.Ceiling(photo.Height * scale));
            Bitmap scaled = Bitmap.CreateScaledBitmap(photo, scaledWidth, scaledHeight, true);
            photo.Recycle();
            Bitmap cropped = Bitmap.CreateBitmap(scaled, (scaledWidth - Width) / 2, (scaledHeight - Height) / 2, Width, Height);
            scaled.Recycle();
            return new Texture(cropped);
        }
    }
}
