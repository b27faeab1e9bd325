/*
 * Partial filter whose shown part builds a histogram-equalization lookup table that maps each
 * level to its cumulative pixel share, scaled to 0–255.
 */
using Zaltenex.Drawing;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Filters
{
    public partial class EqualizeFilter : Filter
    {
        public EqualizeFilter()
        {
        }        
        
        private static byte[] LUT(int[] histogram, int numberOfPixels)
        {
            byte[] lut = new byte[256];
            int count = 0;

            for (int i = 0; i < 256; i++)
            {
                count += histogram[i];
                // Example: with 4 pixels and histogram[0]=1, 0.25*255=63.75 truncates to 63; the
                // histogram needs at least 256 entries.
                lut[i] = (byte)(((float)count / (float)numberOfPixels) * 255);
            }
            return lut;
        }
    }
}
