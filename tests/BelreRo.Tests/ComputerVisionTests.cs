/*
 * Exercises the image-feature extractors and the equalize filter on synthetic images built in
 * memory. Image fills a pinned byte buffer from a per-pixel function and wraps it as an ImageSrc,
 * so each test sets every byte itself. NoCache makes each extractor compute its feature instead of
 * reading a stored one. The histogram and sharpness tests compare scores between images, and the
 * equalize test checks bytes inside and outside a rectangle. The last two tests feed a BGRA image,
 * which the sharpness extractor refuses; CountingAccess then shows that the manager still unlocks
 * the source after that failure.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
using Zaltenex.ComputerVision;
using Zaltenex.ComputerVision.DataStructures;
using Zaltenex.ComputerVision.Feature;
using Zaltenex.ComputerVision.Filters;
using Zaltenex.ComputerVision.Source;
using Zaltenex.Drawing;

namespace BelreRo.Tests
{
    public class ComputerVisionTests
    {
        /// <summary>
        /// A cache that never holds anything, so every feature is computed.
        /// </summary>
        private class NoCache : IFeatureCache
        {
            public int CacheType { get { return 0; } }

            public void Write(string url, int photoId, object obj) { }

            public object Read(string url) { return null; }

            public object Read(int photoId) { return null; }

            public void Delete(string url) { }

            public void Delete(int photoId) { }
        }

        /// <summary>
        /// Hands out the source given as base object and counts the sources still locked.
        /// </summary>
        private class CountingAccess : IDataSrcAccessManager
        {
            /// <summary>
            /// Goes up on each Lock and down on each Unlock, so 0 means every lock was released.
            /// </summary>
            public int Locked;

            public DataSrc Lock(string url, object baseObject) { Locked++; return (DataSrc)baseObject; }

            public void Unlock(DataSrc dataSrc) { Locked--; }
        }

        /// <summary>
        /// A w*h image over a pinned buffer; value(x, y, byte index in the pixel) gives each byte.
        /// </summary>
        private static ImageSrc Image(ColorFormat format, int bpp, int w, int h, Func<int, int, int, int> value)
        {
            // The second argument pins the array, so the address taken from it below stays valid:
            // the garbage collector does not move a pinned array.
            byte[] buf = GC.AllocateArray<byte>(w * h * bpp, true);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    for (int c = 0; c < bpp; c++)
                        buf[(y * w + x) * bpp + c] = (byte)value(x, y, c);
            return new ImageSrc("test", buf, Marshal.UnsafeAddrOfPinnedArrayElement(buf, 0), format, w, h);
        }

        private static RGBHistogram Histogram(Func<int, int, int, int> value)
        {
            var extractor = new RGBHistogramExtractor(new NoCache(), 8, 30, 30);
            // Every histogram here comes from a 64x48 RGBA image whose alpha byte is 255.
            return (RGBHistogram)extractor.Execute(Image(ColorFormat.RGBA, 4, 64, 48, value)).Result;
        }

        [Fact]
        public void SimilarImagesScoreHigherThanDifferentOnes()
        {
            // The two red images differ slightly in their red and blue levels and vary green by
            // column or by row. The blue image swaps the red and blue levels, so the expected
            // order holds only if the score follows the colour distribution.
            RGBHistogram red = Histogram((x, y, c) => new[] { 200, x % 30, 20, 255 }[c]);
            RGBHistogram red2 = Histogram((x, y, c) => new[] { 210, y % 30, 30, 255 }[c]);
            RGBHistogram blue = Histogram((x, y, c) => new[] { 20, x % 30, 200, 255 }[c]);

            Assert.True(RGBHistogram.Similarity(red, red2) > RGBHistogram.Similarity(red, blue));
        }

        [Fact]
        public void SharpImageScoresAboveBlurredOne()
        {
            var extractor = new SharpnessIndexExtractor(new NoCache());
            // A checkerboard of 8-pixel black and white squares has hard edges every 8 pixels. In
            // contrast, x * 4 is a smooth ramp from 0 to 252 across the 64 columns.
            var sharp = extractor.Execute(Image(ColorFormat.RGB, 3, 64, 48, (x, y, c) => (x / 8 + y / 8) % 2 * 255));
            var blurred = extractor.Execute(Image(ColorFormat.RGB, 3, 64, 48, (x, y, c) => x * 4));

            Assert.True((float)sharp.Result > (float)blurred.Result);
        }

        [Fact]
        public void EqualizeSpreadsTheRectangleAndLeavesTheRestAlone()
        {
            // Byte 0 of each ARGB pixel is alpha, held at 77. The colour bytes cycle 100, 101, 102
            // and 103 with x, so every column of the left half has one level.
            ImageSrc img = Image(ColorFormat.ARGB, 4, 8, 8, (x, y, c) => c == 0 ? 77 : 100 + x % 4);
            // The rectangle covers columns 0 to 3 of all 8 rows.
            ImageSrc result = new EqualizeFilter().Execute(img, new Rectangle(0, 0, 4, 8));

            byte[] before = (byte[])img.BaseObject;
            byte[] after = new byte[before.Length];
            Marshal.Copy(result.DataPtr, after, 0, after.Length);
            for (int i = 0; i < after.Length; i++)
            {
                // i / 4 is the pixel index and % 8 gives its column, since a row is 8 pixels of 4
                // bytes. The check i % 4 != 0 leaves out the alpha byte.
                int x = i / 4 % 8;
                // Inside the rectangle the levels 100 to 103 must spread to 63, 127, 191 and 255,
                // one per column. Alpha and the right half must equal the input.
                if (x < 4 && i % 4 != 0)
                    Assert.Equal(new byte[] { 63, 127, 191, 255 }[x], after[i]);
                else
                    Assert.Equal(before[i], after[i]);
            }
        }

        [Fact]
        public void UnsupportedPixelFormatIsRefused()
        {
            var extractor = new SharpnessIndexExtractor(new NoCache());

            // Assert.Throws matches the exact type, so the refusal must be a plain
            // System.Exception.
            Assert.Throws<Exception>(() => extractor.Execute(Image(ColorFormat.BGRA, 4, 8, 8, (x, y, c) => 0)));
        }

        [Fact]
        public void SourceIsUnlockedWhenItsExtractorFails()
        {
            var access = new CountingAccess();
            // The image is passed as the base object, which CountingAccess.Lock hands back as the
            // source while counting the lock.
            var config = new FeatureAccessConfigurations("test", 0, Image(ColorFormat.BGRA, 4, 8, 8, (x, y, c) => 0), access);
            config.FeaturesToBeExtracted.Add(new SharpnessIndexExtractor(new NoCache()));
            var manager = new FeatureExtractorManager();
            manager.Configs.Add(config);

            Assert.Throws<Exception>(() => manager.Execute());
            // Zero here shows that each Lock the manager made was matched by an Unlock, even
            // though Execute threw.
            Assert.Equal(0, access.Locked);
        }
    }
}
