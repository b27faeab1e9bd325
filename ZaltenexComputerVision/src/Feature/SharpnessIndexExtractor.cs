/*
 * Scores how sharp an image is from its strongest local edges. The base class first runs the image
 * through EqualizeFilter. For every interior pixel, the largest absolute difference to its four
 * direct neighbours is then taken per channel and counted in a 256-bin histogram for that channel.
 * Each channel's score is the 99.9th percentile of its histogram scaled to 0-1, a channel whose
 * value range is 10 or less scores 0, and the returned float is the highest channel score.
 */
using System;
using Zaltenex.ComputerVision.Filters;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public class SharpnessIndexExtractor : ImageFeatureExtractor
    {
        /// <summary>
        /// The equalize step is fixed here and runs before InternalExecute through
        /// ImageFeatureExtractor.
        /// </summary>
        public SharpnessIndexExtractor(IFeatureCache cache)
            : base(cache, new IFilter[] { new EqualizeFilter() })
        {
        }

        protected override object InternalExecute(ImageSrc imageInfo, out bool requiresCacheUpdate)
        {
            // Set before any work, so each computed index is written to the cache when one is
            // present.
            requiresCacheUpdate = true;

            int y, x;

            // The sizes come from the image produced by the filter chain, not from the source
            // passed to Execute.
            int height = imageInfo.Height;
            int width = imageInfo.Width;

            // They start at the opposite extremes so the first interior pixel sets both; if no
            // interior pixel exists, they stay 255 and 0.
            byte minR = 255, minG = 255, minB = 255;
            byte maxR = 0, maxG = 0, maxB = 0;

            // The difference of two bytes lies in 0-255, so 256 bins cover every possible value.
            var histogramR = new uint[256];
            var histogramG = new uint[256];
            var histogramB = new uint[256];

            // Pixels are read through raw pointers cast from DataPtr, which needs the assembly to
            // allow unsafe code.
            unsafe
            {
                switch (imageInfo.ColorFormat)
                {
                    case ColorFormat.RGB:
                        RGB* pixels = (RGB*)imageInfo.DataPtr;
                        // The loops skip the outer one-pixel border, because top, bottom, left and
                        // right must all lie inside the buffer.
                        for (y = 1; y < height - 1; y++)
                        {
                            // Rows are assumed tightly packed: row y starts width*y pixels in,
                            // with no stride padding.
                            int yoffset = width * y;
                            for (x = 1; x < width - 1; x++)
                            {
                                int offset = yoffset + x;

                                // For a width of 100 and pixel (x=5, y=3), offset is 305, top is
                                // 205, bottom is 405, left is 304 and right is 306.
                                RGB* current = pixels + offset;
                                RGB* top = pixels + (offset - width);
                                RGB* right = pixels + (offset + 1);
                                RGB* bottom = pixels + (offset + width);
                                RGB* left = pixels + (offset - 1);

                                // Each channel is handled on its own, so a pixel's red, green and
                                // blue maxima may come from different neighbours.
                                int d1 = Math.Abs(current->R - top->R);
                                int d2 = Math.Abs(current->G - top->G);
                                int d3 = Math.Abs(current->B - top->B);

                                // The top difference seeds the maxima, and right, bottom and left
                                // can only raise them.
                                int dmaxR = d1;
                                int dmaxG = d2;
                                int dmaxB = d3;


                                d1 = Math.Abs(current->R - right->R);
                                d2 = Math.Abs(current->G - right->G);
                                d3 = Math.Abs(current->B - right->B);

                                // The comparison is strict, so on a tie the earlier neighbour's
                                // difference is kept; the value is the same either way.
                                if (dmaxR < d1)
                                    dmaxR = d1;

                                if (dmaxG < d2)
                                    dmaxG = d2;

                                if (dmaxB < d3)
                                    dmaxB = d3;

                                {
                                    // The extra braces only scope the bottom and left steps; the
                                    // comparisons inside them match the right step.
                                    d1 = Math.Abs(current->R - bottom->R);
                                    d2 = Math.Abs(current->G - bottom->G);
                                    d3 = Math.Abs(current->B - bottom->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                {
                                    d1 = Math.Abs(current->R - left->R);
                                    d2 = Math.Abs(current->G - left->G);
                                    d3 = Math.Abs(current->B - left->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                // Each interior pixel adds one count per channel, so each
                                // histogram sums to (width-2)*(height-2).
                                histogramR[dmaxR]++;
                                histogramG[dmaxG]++;
                                histogramB[dmaxB]++;


                                // Min and max are taken over interior pixels only, after
                                // equalization, and they feed the range test below.
                                if (minR > current->R)
                                    minR = current->R;

                                if (minG > current->G)
                                    minG = current->G;

                                if (minB > current->B)
                                    minB = current->B;

                                if (maxR < current->R)
                                    maxR = current->R;


                                if (maxG < current->G)
                                    maxG = current->G;


                                if (maxB < current->B)
                                    maxB = current->B;
                            }
                        }
                        break;
                    // Same neighbour-difference pass as the RGB case, using the RGBA pixel struct.
                    case ColorFormat.RGBA:
                        RGBA* pixelsA = (RGBA*)imageInfo.DataPtr;
                        for (y = 1; y < height - 1; y++)
                        {
                            int yoffset = width * y;
                            for (x = 1; x < width - 1; x++)
                            {
                                int offset = yoffset + x;

                                RGBA* current = pixelsA + offset;
                                RGBA* top = pixelsA + (offset - width);
                                RGBA* right = pixelsA + (offset + 1);
                                RGBA* bottom = pixelsA + (offset + width);
                                RGBA* left = pixelsA + (offset - 1);

                                int d1 = Math.Abs(current->R - top->R);
                                int d2 = Math.Abs(current->G - top->G);
                                int d3 = Math.Abs(current->B - top->B);

                                int dmaxR = d1;
                                int dmaxG = d2;
                                int dmaxB = d3;


                                d1 = Math.Abs(current->R - right->R);
                                d2 = Math.Abs(current->G - right->G);
                                d3 = Math.Abs(current->B - right->B);

                                if (dmaxR < d1)
                                    dmaxR = d1;

                                if (dmaxG < d2)
                                    dmaxG = d2;

                                if (dmaxB < d3)
                                    dmaxB = d3;

                                {
                                    d1 = Math.Abs(current->R - bottom->R);
                                    d2 = Math.Abs(current->G - bottom->G);
                                    d3 = Math.Abs(current->B - bottom->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                {
                                    d1 = Math.Abs(current->R - left->R);
                                    d2 = Math.Abs(current->G - left->G);
                                    d3 = Math.Abs(current->B - left->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                // As in the RGB case, the bin index is the channel's largest
                                // neighbour difference, always within 0-255.
                                histogramR[dmaxR]++;
                                histogramG[dmaxG]++;
                                histogramB[dmaxB]++;


                                if (minR > current->R)
                                    minR = current->R;

                                if (minG > current->G)
                                    minG = current->G;

                                if (minB > current->B)
                                    minB = current->B;

                                if (maxR < current->R)
                                    maxR = current->R;


                                if (maxG < current->G)
                                    maxG = current->G;


                                if (maxB < current->B)
                                    maxB = current->B;
                            }
                        }
                        break;
                    // Same pass for ARGB pixels; only the struct layout changes.
                    case ColorFormat.ARGB:
                        ARGB* pixelsARGB = (ARGB*)imageInfo.DataPtr;
                        for (y = 1; y < height - 1; y++)
                        {
                            int yoffset = width * y;
                            for (x = 1; x < width - 1; x++)
                            {
                                int offset = yoffset + x;

                                ARGB* current = pixelsARGB + offset;
                                ARGB* top = pixelsARGB + (offset - width);
                                ARGB* right = pixelsARGB + (offset + 1);
                                ARGB* bottom = pixelsARGB + (offset + width);
                                ARGB* left = pixelsARGB + (offset - 1);

                                int d1 = Math.Abs(current->R - top->R);
                                int d2 = Math.Abs(current->G - top->G);
                                int d3 = Math.Abs(current->B - top->B);

                                int dmaxR = d1;
                                int dmaxG = d2;
                                int dmaxB = d3;


                                d1 = Math.Abs(current->R - right->R);
                                d2 = Math.Abs(current->G - right->G);
                                d3 = Math.Abs(current->B - right->B);

                                if (dmaxR < d1)
                                    dmaxR = d1;

                                if (dmaxG < d2)
                                    dmaxG = d2;

                                if (dmaxB < d3)
                                    dmaxB = d3;

                                {
                                    d1 = Math.Abs(current->R - bottom->R);
                                    d2 = Math.Abs(current->G - bottom->G);
                                    d3 = Math.Abs(current->B - bottom->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                {
                                    d1 = Math.Abs(current->R - left->R);
                                    d2 = Math.Abs(current->G - left->G);
                                    d3 = Math.Abs(current->B - left->B);

                                    if (dmaxR < d1)
                                        dmaxR = d1;

                                    if (dmaxG < d2)
                                        dmaxG = d2;

                                    if (dmaxB < d3)
                                        dmaxB = d3;
                                }

                                histogramR[dmaxR]++;
                                histogramG[dmaxG]++;
                                histogramB[dmaxB]++;


                                if (minR > current->R)
                                    minR = current->R;

                                if (minG > current->G)
                                    minG = current->G;

                                if (minB > current->B)
                                    minB = current->B;

                                if (maxR < current->R)
                                    maxR = current->R;


                                if (maxG < current->G)
                                    maxG = current->G;


                                if (maxB < current->B)
                                    maxB = current->B;
                            }
                        }
                        break;
                }
            }

            // The number of interior pixels, equal to each histogram's total. For a 100 x 80 image
            // it is 98 * 78 = 7644.
            int count = (width - 2) * (height - 2);

            // The smallest difference that at least 99.9% of interior pixels do not exceed, so up
            // to 0.1% of extreme pixels are ignored. With 7644 pixels, the running count must
            // reach 7637 (7636.4 rounded up).
            int pr = GetPercentil(histogramR, count, 0.999f);
            int pg = GetPercentil(histogramG, count, 0.999f);
            int pb = GetPercentil(histogramB, count, 0.999f);

            float resR = 0;
            // A channel whose values span 10 or less is treated as flat and scores 0, whatever its
            // differences. With no interior pixels, max - min is 0 - 255, so every channel scores
            // 0 and the index is 0.
            if (maxR - minR > 10)
                resR = pr / 255.0f;

            float resG = 0;
            if (maxG - minG > 10)
                resG = pg / 255.0f;

            float resB = 0;
            if (maxB - minB > 10)
                resB = pb / 255.0f;

            // The index is the best of the three channel scores, so one sharp channel is enough; a
            // red percentile of 40 gives 40/255 = 0.157.
            float index = resR;
            if (index < resG)
                index = resG;

            if (index < resB)
                index = resB;


            // Callers get the float boxed as object, in the range 0 to 1.
            return index;
        }

        /// <summary>
        /// Walks the bins from 0 upward, adding counts, and returns the first bin index where the
        /// running fraction reaches percentil. If the fraction never gets there, it returns 255.
        /// With count 0, 0/0 is NaN and the comparison fails, so an empty histogram gives 255.
        /// </summary>
        private static int GetPercentil(uint[] hist, int count, float percentil)
        {
            uint sum = 0;
            for (int i = 0; i < hist.Length; i++)
            {
                sum += hist[i];
                // The cast makes this a float division; integer division would give 0 until sum
                // reached count.
                if ((((float)sum) / count) >= percentil)
                {
                    return i;
                }
            }
            return 255;
        }

        private static float GetRank(uint[] hist, int count, int rank)
        {
            uint sum = 0;
            for (int i = 0; i < rank; i++)
            {
                sum += hist[i];
            }
            return ((float)sum) / count;
        }
    }
}
