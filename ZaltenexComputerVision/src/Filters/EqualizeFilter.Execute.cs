using System;
using System.Runtime.InteropServices;
using Zaltenex.Drawing;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Filters
{
    /// <summary>
    /// Histogram equalization of each colour channel inside rect; alpha and the pixels outside rect
    /// are copied unchanged. Works on RGB, RGBA and ARGB.
    /// </summary>
    public partial class EqualizeFilter
    {
        protected override ImageSrc InternalExecute(ImageSrc img, Rectangle rect)
        {
            // Bytes per pixel, and the offset of R within a pixel (G and B follow it).
            int bpp;
            int red;
            switch (img.ColorFormat)
            {
                case ColorFormat.RGB:
                    bpp = 3;
                    red = 0;
                    break;
                case ColorFormat.RGBA:
                    bpp = 4;
                    red = 0;
                    break;
                case ColorFormat.ARGB:
                    bpp = 4;
                    red = 1;
                    break;
                default:
                    throw new Exception("Invalid Color format");
            }

            // The output lives on the pinned heap, so DataPtr stays valid while the array (the
            // new BaseObject) is referenced.
            byte[] pixels = GC.AllocateUninitializedArray<byte>(img.Width * img.Height * bpp, true);
            Marshal.Copy(img.DataPtr, pixels, 0, pixels.Length);

            int numberOfPixels = rect.Width * rect.Height;

            for (int channel = red; channel < red + 3; channel++)
            {
                int[] histogram = new int[256];
                for (int y = rect.Y; y < rect.Bottom; y++)
                {
                    for (int x = rect.X; x < rect.Right; x++)
                    {
                        histogram[pixels[(y * img.Width + x) * bpp + channel]]++;
                    }
                }

                byte[] lut = LUT(histogram, numberOfPixels);
                for (int y = rect.Y; y < rect.Bottom; y++)
                {
                    for (int x = rect.X; x < rect.Right; x++)
                    {
                        int i = (y * img.Width + x) * bpp + channel;
                        pixels[i] = lut[pixels[i]];
                    }
                }
            }

            IntPtr dataPtr = Marshal.UnsafeAddrOfPinnedArrayElement(pixels, 0);
            return new ImageSrc(img.Url, pixels, dataPtr, img.ColorFormat, img.Width, img.Height);
        }
    }
}
