/*
 * Counts how many cells of a histogram's HSV grid reach a minimum value.
 */
using System;
using Zaltenex.ComputerVision.DataStructures;

namespace Zaltenex.ComputerVision.Stats
{
	public class HSVHistogramCount
    {
        private byte minRelFreq;

        public HSVHistogramCount()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null histogram and a plain Exception when the
        /// histogram has no HSV grid. Otherwise it tests every cell: with cells 0, 3 and 5 and
        /// minRelFreq 3, the count is 2. A minRelFreq of 0 counts every cell.
        /// </summary>
        public int Execute(RGBHistogram histogram, byte minRelFreq)
        {
            if (histogram == null)
                throw new ArgumentNullException("histogram");

            if (histogram.HSVHist == null)
                throw new Exception("HSVHist is null. This means that your image is either black & white or very close to black & white");

            this.minRelFreq = minRelFreq;
            int count = 0;
            
            byte[][][] data = histogram.HSVHist;
            for (int i = 0; i < data.Length; i++)
            {
                foreach (byte[] row in data[i])
                {
                    foreach (byte cell in row)
                    {
                        if (cell >= minRelFreq)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }
    }
}
