/*
 * Counts how many cells of a histogram's RGB grid reach a minimum value.
 */
using System;
using Zaltenex.ComputerVision.DataStructures;

namespace Zaltenex.ComputerVision.Stats
{
	public class RGBHistogramCount
    {
        private byte minRelFreq;

        public RGBHistogramCount()
        {
        }

        /// <summary>
        /// A null histogram throws ArgumentNullException, and every cell is tested against
        /// minRelFreq: cells 1, 4 and 9 with minRelFreq 4 give 2. A minRelFreq of 0 counts all N³
        /// cells of an N-sized cube.
        /// </summary>
        public int Execute(RGBHistogram histogram, byte minRelFreq)
        {
            if (histogram == null)
                throw new ArgumentNullException("histogram");

            this.minRelFreq = minRelFreq;
            int count = 0;
            
            byte[][][] data = histogram.RGBHist;
            for (int i = 0; i < data.Length; i++)
            {
                foreach (byte[] row in histogram.RGBHist[i])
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
