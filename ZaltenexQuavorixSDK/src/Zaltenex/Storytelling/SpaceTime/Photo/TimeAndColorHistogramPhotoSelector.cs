using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.ComputerVision.DataStructures;
using Zaltenex.Geographic;
using Zaltenex.QuavorixSDK.IO;

namespace Zaltenex.Storytelling.SpaceTime.Photo
{
    /// <summary>
    /// Chooses a chapter's photos: spread evenly over the chapter's time span, passing over a
    /// photo whose colour histogram is nearly the same as one already chosen.
    /// </summary>
    public class TimeAndColorHistogramPhotoSelector
    {
        /// <summary>Photos at least this similar (RGBHistogram.Similarity, 0..1) are near-duplicates.</summary>
        public const float NearDuplicateSimilarity = 0.85f;

        /// <summary>
        /// At most count of the records, in time order. Slot k aims at the time k/(count-1) of the
        /// way through the span and takes the nearest record not yet chosen that is no
        /// near-duplicate of a chosen one; a slot with no such record stays empty. A photo that
        /// cannot be read counts as no duplicate.
        /// </summary>
        public async Task<List<GeoTimeRecord>> Select(List<GeoTimeRecord> records, int count, ImageFeaturesAsyncReader_Android reader, CancellationToken ct)
        {
            var sorted = records.OrderBy(r => r.Time).ToList();
            var chosen = new List<GeoTimeRecord>();
            var histograms = new Dictionary<GeoTimeRecord, RGBHistogram>();
            if (sorted.Count == 0 || count <= 0)
            {
                return chosen;
            }

            DateTime first = sorted[0].Time;
            double span = (sorted[sorted.Count - 1].Time - first).TotalSeconds;

            for (int slot = 0; slot < count; slot++)
            {
                double fraction = count == 1 ? 0.5 : (double)slot / (count - 1);
                DateTime target = first.AddSeconds(span * fraction);
                var candidates = sorted.Where(r => !chosen.Contains(r)).OrderBy(r => Math.Abs((r.Time - target).TotalSeconds));
                foreach (var candidate in candidates)
                {
                    ct.ThrowIfCancellationRequested();
                    if (!await IsNearDuplicate(candidate, chosen, histograms, reader, ct))
                    {
                        chosen.Add(candidate);
                        break;
                    }
                }
            }
            return chosen.OrderBy(r => r.Time).ToList();
        }

        static async Task<bool> IsNearDuplicate(GeoTimeRecord candidate, List<GeoTimeRecord> chosen, Dictionary<GeoTimeRecord, RGBHistogram> histograms, ImageFeaturesAsyncReader_Android reader, CancellationToken ct)
        {
            RGBHistogram histogram = await GetHistogram(candidate, histograms, reader, ct);
            if (histogram == null)
            {
                return false;
            }
            foreach (var other in chosen)
            {
                RGBHistogram otherHistogram = await GetHistogram(other, histograms, reader, ct);
                if (otherHistogram != null && RGBHistogram.Similarity(histogram, otherHistogram) >= NearDuplicateSimilarity)
                {
                    return true;
                }
            }
            return false;
        }

        static async Task<RGBHistogram> GetHistogram(GeoTimeRecord record, Dictionary<GeoTimeRecord, RGBHistogram> histograms, ImageFeaturesAsyncReader_Android reader, CancellationToken ct)
        {
            RGBHistogram histogram;
            if (!histograms.TryGetValue(record, out histogram))
            {
                try
                {
                    histogram = (RGBHistogram)(await reader.ReadAsync(record.Name, ct)).Result;
                }
                catch (ArgumentException)
                {
                    histogram = null;
                }
                histograms[record] = histogram;
            }
            return histogram;
        }
    }
}
