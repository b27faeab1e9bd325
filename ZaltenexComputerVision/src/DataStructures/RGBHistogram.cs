/*
 * Holds a color histogram in two optional cubic byte grids, one indexed by RGB bins and one by HSV
 * bins, and scores how alike two histograms are. The list properties flatten each grid into rows
 * and rebuild a grid from such a list, sharing the row arrays rather than copying them. Similarity
 * chooses the comparison by which histograms carry HSV data: if both do, a coarsened HS comparison
 * weighted by pixel coverage; if neither does, a diagonal-only RGB comparison; and a mixed pair
 * scores zero.
 */
using System;
using System.Collections.Generic;

namespace Zaltenex.ComputerVision.DataStructures
{
    public class RGBHistogram
    {
        private byte[][][] rgbHist;
        private byte[][][] hsvHist;

        public RGBHistogram()
        {
        }

        /// <summary>
        /// Denominator of the coverage ratio in GetSimilarityHS, paired with UsedPixelCountHSV; a
        /// zero here makes that float ratio NaN or infinite.
        /// </summary>
        public uint TotalPixelCount { get; set; }

        // Not neccessary the number of pixels
        // added to HSVHist, which might be less.
        public uint UsedPixelCountHSV { get; set; }

        public byte[][][] RGBHist
        {
            get { 
                return rgbHist;
            }
            set {
                rgbHist = value;
            }
        }

        public byte[][][] HSVHist
        {
            get {
                return hsvHist;
            }
            set {
                hsvHist = value;
            }
        }

        /// <summary>
        /// The getter walks the grid i-major and emits each innermost row, so an N×N×N grid becomes
        /// N*N entries of N bytes; it returns null when no RGB grid is set.
        /// </summary>
        public List<ProtobufArray<byte>> RGBHistAsList
        {
            get
            {
                if (rgbHist == null)
                    return null;
                
                var list = new List<ProtobufArray<byte>>();
                foreach (byte[][] cell in RGBHist)
                {
                    foreach (byte[] row in cell)
                    {
                        list.Add(new ProtobufArray<byte>(row));
                    }
                }

                return list;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("HistogramAsList");

                // N is the truncated square root of the entry count and must square back exactly:
                // 16 entries give N=4, while 15 give N=3 and 9≠15, so it throws. An empty list
                // yields an empty grid.
                int groupSize = (int)Math.Sqrt(value.Count);
                if (value.Count != groupSize * groupSize)
                    throw new Exception("Histogram list must power of 3. Classes are the same in all dimensions.");

                var histogram = new byte[groupSize][][];
                int outerIndex = 0;
                for (int i = 0; i < groupSize; i++)
                {
                    histogram[i] = new byte[groupSize][];
                    for (int j = 0; j < groupSize; j++)
                    {
                        // Each row must hold exactly N bytes; rows fill [i][j] in the same i-major
                        // order the getter emits.
                        if (value[outerIndex].MyArray.Length != groupSize)
                            throw new Exception("Invalid array size at pos " + outerIndex + ". It should be " + groupSize + ".");

                        // The incoming array is stored as is, so later edits to it show up in the
                        // histogram.
                        histogram[i][j] = value[outerIndex].MyArray;
                        outerIndex++;
                    }
                }

                RGBHist = histogram;
            }
        }

        /// <summary>
        /// Same flatten and rebuild as RGBHistAsList, applied to the HSV grid.
        /// </summary>
        public List<ProtobufArray<byte>> HSHistAsList
        {
            get
            {
                if (hsvHist == null)
                    return null;

                var list = new List<ProtobufArray<byte>>();
                foreach (byte[][] cell in hsvHist)
                {
                    foreach (byte[] row in cell)
                    {
                        list.Add(new ProtobufArray<byte>(row));
                    }
                }

                return list;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("HistogramAsList");

                int groupSize = (int)Math.Sqrt(value.Count);
                if (value.Count != groupSize * groupSize)
                    throw new Exception("Histogram list must power of 3. Classes are the same in all dimensions.");

                var histogram = new byte[groupSize][][];
                int outerIndex = 0;
                for (int i = 0; i < groupSize; i++)
                {
                    histogram[i] = new byte[groupSize][];
                    for (int j = 0; j < groupSize; j++)
                    {
                        if (value[outerIndex].MyArray.Length != groupSize)
                            throw new Exception("Invalid array size at pos " + outerIndex + ". It should be " + groupSize + ".");

                        histogram[i][j] = value[outerIndex].MyArray;
                        outerIndex++;
                    }
                }

                HSVHist = histogram;
            }
        }

        public static float Similarity(RGBHistogram hist1, RGBHistogram hist2)
        {
            if (hist1.HSVHist != null && hist2.HSVHist != null)
			{
				return GetSimilarityHS(hist1, hist2);
			}
            else
            {
                if(hist1.HSVHist != null || hist2.HSVHist != null)
                    return 0.0f;

                return SimilarityBlackAndWhite(hist1, hist2);
            }
        }

        /// <summary>
        /// Coarsens an N×N×N HSV grid to N×N/2×N/4 by keeping the first axis, adding second-axis
        /// bins in pairs and adding third-axis bins in fours; with N=8 the result is 8×4×2, each
        /// cell summing 8 source cells. Every loop runs to N, so the grid must be cubic, and N must
        /// be a multiple of 4 for k/4 to stay in range; the byte sums wrap past 255 under default
        /// unchecked arithmetic.
        /// </summary>
        private static byte[][][] ReclassHV(RGBHistogram histSrc)
        {
            byte[][][] hist = histSrc.HSVHist;
            var newHist = new byte[hist.Length][][];
            for (int i = 0; i < newHist.Length; i++)
            {
                newHist[i] = new byte[newHist.Length / 2][];

                for (int j = 0; j < newHist.Length; j++)
                {
                    int lineLength = newHist[i].Length / 2;

                    // The target row is allocated on the even j of each pair, so the odd j adds
                    // into the row just created.
                    if (j % 2 == 0)
                        newHist[i][j / 2] = new byte[lineLength];

                    for (int k = 0; k < newHist.Length; k++)
                    {
                        newHist[i][j / 2][k / 4] += hist[i][j][k];
                    }
                }
            }

            return newHist;
        }

        private static int CountHSV(RGBHistogram hist)
        {
            byte[][][] data = hist.HSVHist;

            int dimension0Len = data.Length;
            int dimension1Len = data[0].Length;
            int dimension2Len = data[0][0].Length;
            int count = 0;
            
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = 0; j < dimension1Len; j++)
                {
                    for (int k = 0; k < dimension2Len; k++)
                    {
                        count += data[i][j][k];
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Takes half the summed absolute differences between the two coarsened grids, scales it by
        /// 255, and multiplies by one minus the gap in HSV coverage ratios. Example: differences
        /// summing to 102 halve to 51, giving 1-51/255=0.8; coverage of 0.9 against 0.8 gives 0.9,
        /// so the score is 0.72. Dimensions come from the first histogram, so the second must be at
        /// least as large.
        /// </summary>
        private static float GetSimilarityHS(RGBHistogram hist1, RGBHistogram hist2)
        {
            byte[][][] histH1V2 = ReclassHV(hist1);
            byte[][][] histH2V2 = ReclassHV(hist2);

            float totalDiff = 0;
            int dimension0Len = histH1V2.Length;
            int dimension1Len = histH1V2[0].Length;
            int dimension2Len = histH1V2[0][0].Length;
            float totalOld1 = 0;
            float totalOld2 = 0;
            
            var array1 = new double[dimension0Len * dimension1Len * dimension2Len];
            var array2 = new double[array1.Length];
            int pos = 0;
            for (int i = 0; i < histH1V2.Length; i++)
            {
                for (int j = 0; j < dimension1Len; j++)
                {
                    for (int k = 0; k < dimension2Len; k++)
                    {
                        byte val1 = histH1V2[i][j][k];
                        byte val2 = histH2V2[i][j][k];
                        totalOld1 += val1;
                        totalOld2 += val2;

                        int diff = val1 - val2;
                        if (diff < 0)
                            diff = -diff;
                        totalDiff += diff;
                        array1[pos] = val1;
                        array2[pos] = val2;
                        pos++;
                    }
                }
            }

            totalDiff = totalDiff / 2f;
            // A halved difference of 255 or more would make the first factor zero or negative, so
            // the score is clamped to 0 here.
            if (totalDiff >= 255)
	            return 0f;

            // Check if there's same pixel ratio cover by hist of each image.
            float percentageDiff = Math.Abs(((float)hist1.UsedPixelCountHSV / (float)hist1.TotalPixelCount) - 
                                            ((float)hist2.UsedPixelCountHSV / (float)hist2.TotalPixelCount));
            
            return (1 - totalDiff / 255f) * (1 - percentageDiff);
        }

        /// <summary>
        /// Compares only cells whose three indices match, so off-diagonal bins are ignored. Unlike
        /// the HS path there is no clamp: differences summing to 600 halve to 300 and score about
        /// -0.18.
        /// </summary>
        private static float SimilarityBlackAndWhite(RGBHistogram hist1, RGBHistogram hist2)
        {
            byte[][][] histR1 = hist1.RGBHist;
            byte[][][] histR2 = hist2.RGBHist;

            float totalDiff = 0;
            int dimension0Len = histR1.Length;

            float totalOld1 = 0;
            float totalOld2 = 0;
				
            // black & white condition
            for (int i = 0; i < dimension0Len; i++)
            {
	            byte val1 = histR1[i][i][i];
	            byte val2 = histR2[i][i][i];
                totalOld1 += val1;
	            totalOld2 += val2;

                int diff = val1 - val2;
                if (diff < 0)
                    diff = -diff;
                totalDiff += diff;
            }

			totalDiff = totalDiff / 2f;
            return (1f - totalDiff / 255f);
        }
    }
}
