// Stand-in for Android.Graphics.Bitmap: an ImageSharp Image<Rgba32> in memory, no native pixels;
// Compress writes JPEG.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    /// <summary>A bitmap over an ImageSharp image (RGBA, 8 bits a channel).</summary>
    public class Bitmap : Java.Lang.Object
    {
        byte[] lockedPixels;
        GCHandle lockedHandle;

        public Bitmap(Image<Rgba32> image)
        {
            Image = image;
        }

        /// <summary>The pixels; null once recycled.</summary>
        public Image<Rgba32> Image { get; private set; }

        public int Width
        {
            get { return Image == null ? 0 : Image.Width; }
        }

        public int Height
        {
            get { return Image == null ? 0 : Image.Height; }
        }

        public bool IsRecycled
        {
            get { return Image == null; }
        }

        public void Recycle()
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }

        public Config GetConfig()
        {
            return Config.Argb8888;
        }

        /// <summary>Writes the bitmap as JPEG to the stream.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (Image == null)
            {
                return false;
            }
            Image.SaveAsJpeg(stream, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = Math.Max(1, Math.Min(100, quality)) });
            return true;
        }

        /// <summary>Pins a copy of the pixels (RGBA bytes, row by row) and returns its address.</summary>
        public IntPtr LockPixels()
        {
            lockedPixels = new byte[Width * Height * 4];
            Image.CopyPixelDataTo(lockedPixels);
            lockedHandle = GCHandle.Alloc(lockedPixels, GCHandleType.Pinned);
            return lockedHandle.AddrOfPinnedObject();
        }

        /// <summary>Writes the locked pixels back and unpins them.</summary>
        public void UnlockPixels()
        {
            if (lockedPixels == null)
            {
                return;
            }
            if (Image != null)
            {
                var copy = SixLabors.ImageSharp.Image.LoadPixelData<Rgba32>(lockedPixels, Width, Height);
                Image.Dispose();
                Image = copy;
            }
            lockedHandle.Free();
            lockedPixels = null;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(new Image<Rgba32>(Math.Max(1, width), Math.Max(1, height)));
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            return new Bitmap(source.Image.Clone(c => c.Crop(new Rectangle(x, y, width, height))));
        }

        public static Bitmap CreateScaledBitmap(Bitmap source, int width, int height, bool filter)
        {
            return new Bitmap(source.Image.Clone(c => c.Resize(Math.Max(1, width), Math.Max(1, height))));
        }

        protected override void Dispose(bool disposing)
        {
            Recycle();
            base.Dispose(disposing);
        }

        /// <summary>Pixel formats; every bitmap here is ARGB 8888.</summary>
        public sealed class Config
        {
            public static readonly Config Argb8888 = new Config();
        }

        /// <summary>Formats Compress writes.</summary>
        public sealed class CompressFormat
        {
            public static readonly CompressFormat Jpeg = new CompressFormat();
        }
    }
}
