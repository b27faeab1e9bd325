/*
 * Builds two quantized colour histograms of an image in one pass. The 3D RGB histogram covers all
 * pixels, and the 3D HSV histogram covers only pixels that are saturated and bright enough. Each
 * channel is cut into ClassesCount bins, and each count is scaled to a byte as its pixel fraction
 * times 255. The HSV histogram is kept only for images that are not gray and have enough
 * qualifying pixels, and the RGBHistogram result is always flagged for cache write-back.
 */
using System;
using System.Linq;
using Zaltenex.ComputerVision.DataStructures;
using Zaltenex.ComputerVision.Filters;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public class RGBHistogramExtractor : ImageFeatureExtractor
    {
        public RGBHistogramExtractor(IFeatureCache cache, byte classesCount, byte minSaturation, byte minValue)
            : base(cache,  null)
        {
            // Zero is rejected because it is the divisor of 256 when the bin width is computed.
            if (classesCount == 0)
                throw new Exception("Invalid classes count");

            ClassesCount = classesCount;
            MinSaturation = minSaturation;
            MinValue = minValue;
        }

        public byte ClassesCount
        {
            get;
            private set;
        }

        public byte MinSaturation
        {
            get;
            private set;
        }

        public byte MinValue
        {
            get;
            private set;
        }

        protected override object InternalExecute(ImageSrc imageInfo, out bool requiresCacheUpdate)
        {
            requiresCacheUpdate = true;

            // The pointer loops read exactly Width*Height pixels from DataPtr, so the buffer must
            // hold that many tightly packed pixels of the declared format.
            uint pixelCount = (uint)(imageInfo.Width * imageInfo.Height);

            // Bin width: with ClassesCount 4, div is 64 and a channel value of 200 falls in bin 3
            // (200/64 = 3.125). Values up to 255 stay below ClassesCount, so every index fits the
            // arrays.
            float div = 256f / ClassesCount;

            uint[, ,] histogram = new uint[ClassesCount, ClassesCount, ClassesCount];
            uint[, ,] histogramUsedHSV = new uint[ClassesCount, ClassesCount, ClassesCount];

            // Stays true only if every pixel has equal quantized R, G and B bins, so small colour
            // differences inside one bin still count as gray.
            bool isGray = true;

            uint usedPixelCount = 0;

            byte minS = MinSaturation;
            byte minV = MinValue;

            unsafe
            {
                switch (imageInfo.ColorFormat)
                {
                    case ColorFormat.RGB:
                        RGB* pixelsRGB = (RGB*)imageInfo.DataPtr;
                        for (int i = 0; i < pixelCount; i++)
                        {
                            byte r = (byte)(pixelsRGB->R / div);
                            byte g = (byte)(pixelsRGB->G / div);
                            byte b = (byte)(pixelsRGB->B / div);

                            byte ch, cs, cv;
                            ColorToHSV(pixelsRGB->R, pixelsRGB->G, pixelsRGB->B, out ch, out cs, out cv);

                            // The thresholds are tested on the raw 0-255 saturation and value,
                            // before these are quantized.
                            bool useHSV = cs > minS && cv > minV;

                            ch = (byte)(ch / div);
                            cs = (byte)(cs / div);
                            cv = (byte)(cv / div);

                            if (!(r == g && r == b))
                            {
                                isGray = false;
                            }

                            histogram[r, g, b]++;

                            if (useHSV)
                            {
                                histogramUsedHSV[ch, cs, cv]++;
                                usedPixelCount++;
                            }

                            pixelsRGB++;
                        }
                        break;
                    // Same per-pixel logic as the RGB case; only the pixel struct differs.
                    case ColorFormat.RGBA:
                        RGBA* pixelsRGBA = (RGBA*)imageInfo.DataPtr;
                        for (int i = 0; i < pixelCount; i++)
                        {
                            byte r = (byte)(pixelsRGBA->R / div);
                            byte g = (byte)(pixelsRGBA->G / div);
                            byte b = (byte)(pixelsRGBA->B / div);


                            byte ch, cs, cv;
                            ColorToHSV(pixelsRGBA->R, pixelsRGBA->G, pixelsRGBA->B, out ch, out cs, out cv);

                            bool useHSV = cs > minS && cv > minV;


                            ch = (byte)(ch / div);
                            cs = (byte)(cs / div);
                            cv = (byte)(cv / div);

                            if (!(r == g && r == b))
                            {
                                isGray = false;
                            }

                            histogram[r, g, b]++;

                            if (useHSV)
                            {
                                histogramUsedHSV[ch, cs, cv]++;
                                usedPixelCount++;
                            }

                            pixelsRGBA++;
                        }
                        break;
                    // Same logic again for ARGB pixels.
                    case ColorFormat.ARGB:
                        ARGB* pixelsARGB = (ARGB*)imageInfo.DataPtr;
                        for (int i = 0; i < pixelCount; i++)
                        {
                            byte r = (byte)(pixelsARGB->R / div);
                            byte g = (byte)(pixelsARGB->G / div);
                            byte b = (byte)(pixelsARGB->B / div);

                            byte ch, cs, cv;
                            ColorToHSV(pixelsARGB->R, pixelsARGB->G, pixelsARGB->B, out ch, out cs, out cv);

                            bool useHSV = cs > minS && cv > minV;


                            ch = (byte)(ch / div);
                            cs = (byte)(cs / div);
                            cv = (byte)(cv / div);

                            if (!(r == g && r == b))
                            {
                                isGray = false;
                            }

                            histogram[r, g, b]++;

                            if (useHSV)
                            {
                                histogramUsedHSV[ch, cs, cv]++;
                                usedPixelCount++;
                            }

                            pixelsARGB++;
                        }
                        break;
                    // Other formats are rejected before any histogram is built.
                    default:
                        throw new Exception("Invalid Color format");

                }
            }


            byte[][][] rgbHist = new byte[ClassesCount][][];
            const double maxVal = byte.MaxValue;
            for (byte i = 0; i < ClassesCount; i++)
            {
                rgbHist[i] = new byte[ClassesCount][];
                for (byte j = 0; j < ClassesCount; j++)
                {
                    rgbHist[i][j] = new byte[ClassesCount];
                    for (byte z = 0; z < ClassesCount; z++)
                    {
                        // Each bin becomes its share of all pixels times 255, truncated: 1000 of
                        // 4000 pixels gives 0.25 * 255 = 63.75, stored as 63.
                        rgbHist[i][j][z] = (byte)((((double)histogram[i, j, z]) / ((double)pixelCount)) * maxVal);
                    }
                }
            }

            byte[][][] hsvHist = null;

            // The HSV histogram needs more qualifying pixels than 30% of the bin count. With
            // ClassesCount 8 that is 0.3 * 512 = 153.6, so at least 154 pixels; otherwise HSVHist
            // stays null.
            if (!isGray && usedPixelCount > (0.3 * (ClassesCount * ClassesCount * ClassesCount)))
            {
                hsvHist = new byte[ClassesCount][][];
                for (byte i = 0; i < ClassesCount; i++)
                {
                    hsvHist[i] = new byte[ClassesCount][];
                    for (byte j = 0; j < ClassesCount; j++)
                    {
                        hsvHist[i][j] = new byte[ClassesCount];
                        for (byte z = 0; z < ClassesCount; z++)
                        {
                            // Normalized by usedPixelCount rather than the full pixel count, so
                            // the HSV bins describe only the qualifying pixels.
                            hsvHist[i][j][z] = (byte)((((double)histogramUsedHSV[i, j, z]) / ((double)usedPixelCount)) * maxVal);
                        }
                    }
                }
            }

            RGBHistogram retVal = new RGBHistogram();
            retVal.RGBHist = rgbHist;
            retVal.HSVHist = hsvHist;
            retVal.TotalPixelCount = pixelCount;
            retVal.UsedPixelCountHSV = usedPixelCount;

            return retVal;


        }

        /// <summary>
        /// Converts a colour to hue, saturation and value, each scaled to 0-255. For r=200, g=100,
        /// b=50, max is 200 and min is 50, so saturation is (1 - 50/200) * 255 = 191 and value is
        /// 200. The hue sector is (100-50)/150 = 0.333, which times 60 is 20 degrees, stored as
        /// 20/360*255 = 14.
        /// </summary>
        static void ColorToHSV(byte r, byte g, byte b,
            out byte hue, out byte saturation, out byte value)
        {
            byte max = Math.Max(r, Math.Max(g, b));
            byte min = Math.Min(r, Math.Min(g, b));

            // A black pixel has max 0 and gets saturation 0 instead of a division by zero.
            saturation = max != 0 ? ((byte)((1d - 1d * ((double)min) / ((double)max)) * 255d)) : (byte)0;
            value = max;


            float h;

            if (max == min)
            {

                h = 0; // undefined hue 

            }
            else if (r == max)
            {

                h = (((float)1) * (g - b)) / (max - min);

            }
            else if (g == max)
            {

                h = ((float)2) + (((float)1) * (b - r)) / (max - min);

            }
            else
            {
                h = ((float)4) + (((float)1) * (r - g)) / (max - min);
            }

            // In the case where the calculated hue is a negative number, it must be normalized to a number between 0 and 360

            h = h * 60;

            // For r=200, g=50, b=100, the red sector gives -20 degrees, which is shifted to 340
            // and stored as 240.
            if (h < 0)
            {
                h = h + 360;
            }

            // The sectors keep hue in 0 up to but not including 360 degrees, so the stored byte
            // stays below 255.
            hue = (byte)(h / 360 * 255);
        }
    }
}
