/*
 * Checks the Android image-feature reader and the photo selector on solid-colour PNG photos
 * written to the temp folder. The reader test reads one photo through two reader instances and
 * expects the second answer to come from a cache both readers share. The selector test passes
 * three photos, two of them nearly the same red, and expects the near-duplicate to be left out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using Zaltenex.ComputerVision.DataStructures;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Storytelling.SpaceTime.Photo;

namespace BelreRo.Tests
{
    public class EngineTests
    {
        /// <summary>A 64x64 photo of one colour in a fresh temporary file.</summary>
        private static string Photo(byte r, byte g, byte b)
        {
            // A GUID in each name keeps photos apart across tests and runs.
            string path = Path.Combine(Path.GetTempPath(), "h6-" + Guid.NewGuid() + ".png");
            using (var image = new Image<Rgba32>(64, 64, new Rgba32(r, g, b)))
            {
                image.SaveAsPng(path);
            }
            return path;
        }

        [Fact]
        public void ReaderGivesAPhotosHistogramThenReadsItFromItsCache()
        {
            string red = Photo(250, 10, 10);
            var reader = new ImageFeaturesAsyncReader_Android(null);

            var first = reader.ReadAsync(red, CancellationToken.None).Result;
            // The second reader is a new instance, so FromCache and Assert.Same show that the
            // cache outlives a single reader.
            var second = new ImageFeaturesAsyncReader_Android(null).ReadAsync(red, CancellationToken.None).Result;

            var histogram = (RGBHistogram)first.Result;
            Assert.False(first.FromCache);
            Assert.Equal(64u * 64u, histogram.TotalPixelCount);
            // Red 250 lands in bin 7 and green and blue 10 in bin 0, so every pixel falls into
            // this one cell.
            Assert.Equal(255, histogram.RGBHist[7][0][0]);
            Assert.True(second.FromCache);
            Assert.Same(histogram, second.Result);
        }

        [Fact]
        public void SelectorPassesOverANearDuplicate()
        {
            var start = new DateTime(2015, 3, 3, 10, 0, 0);
            var red = new GeoTimeRecord { Name = Photo(250, 10, 10), Time = start };
            var nearlyRed = new GeoTimeRecord { Name = Photo(240, 20, 20), Time = start.AddHours(1) };
            var blue = new GeoTimeRecord { Name = Photo(10, 10, 250), Time = start.AddHours(2) };

            // The input order is blue, nearly red, red, at 2 h, 1 h and 0 h after start. The
            // result comes back in time order: red, then blue.
            List<GeoTimeRecord> chosen = new TimeAndColorHistogramPhotoSelector()
                .Select(new List<GeoTimeRecord> { blue, nearlyRed, red }, 3, new ImageFeaturesAsyncReader_Android(null), CancellationToken.None).Result;

            Assert.Equal(new[] { red, blue }, chosen);
        }
    }
}
