using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.Media;
using Zaltenex.ComputerVision;
using Zaltenex.ComputerVision.Feature;

namespace Zaltenex.QuavorixSDK.IO
{
    /// <summary>
    /// Reads a photo's features (its colour histogram) with the computer-vision extractors, on a
    /// worker thread. Each feature has one cache for the whole process, so a photo is decoded and
    /// measured once; a Faces reader has no extractor here and reads nothing.
    /// </summary>
    public class ImageFeaturesAsyncReader_Android
    {
        /// <summary>Histogram bins per colour axis (a multiple of 4, as RGBHistogram.Similarity needs).</summary>
        const byte HistogramClasses = 8;
        const byte MinSaturation = 40;
        const byte MinValue = 40;

        static readonly Dictionary<FeatureExtractionType, FeatureMemoryCache> caches = new Dictionary<FeatureExtractionType, FeatureMemoryCache>();
        static readonly PhotoSourceAccessManager sourceAccess = new PhotoSourceAccessManager();

        readonly FeatureExtractionType feature;

        /// <summary>A colour-histogram reader. The context is kept by the callers' API; results come back as tasks.</summary>
        public ImageFeaturesAsyncReader_Android(ISynchronizeInvoke context)
            : this(context, FeatureExtractionType.ColorHistogram)
        {
        }

        public ImageFeaturesAsyncReader_Android(ISynchronizeInvoke context, FeatureExtractionType feature)
        {
            this.feature = feature;
        }

        /// <summary>
        /// The photo's feature: Result is an RGBHistogram for a colour reader (null for Faces),
        /// FromCache says whether it was read before.
        /// </summary>
        public Task<IFeatureExtractorResult> ReadAsync(string photoPath, CancellationToken ct)
        {
            return Task.Run(() => Read(photoPath), ct);
        }

        IFeatureExtractorResult Read(string photoPath)
        {
            if (feature != FeatureExtractionType.ColorHistogram)
            {
                return new FeatureExtractorResult(null, false, false);
            }

            // The manager decodes a photo before its extractor asks the cache, so the cache is
            // tried first here and a known photo is not decoded again.
            FeatureMemoryCache cache = GetCache(feature);
            object cached = cache.Read(photoPath);
            if (cached != null)
            {
                return new FeatureExtractorResult(cached, true, false);
            }

            var manager = new FeatureExtractorManager();
            var config = new FeatureAccessConfigurations(photoPath, 0, photoPath, sourceAccess);
            config.FeaturesToBeExtracted.Add(new RGBHistogramExtractor(cache, HistogramClasses, MinSaturation, MinValue));
            manager.Configs.Add(config);
            return manager.Execute()[0].ExtractedFeatures[0];
        }

        /// <summary>When the photo was taken, from its EXIF date; throws when the photo has none.</summary>
        public DateTime GetExifDateTimeTaken(string photoPath)
        {
            var exif = new ExifInterface(photoPath);
            string text = exif.GetAttribute(ExifInterface.TagDatetimeOriginal) ?? exif.GetAttribute(ExifInterface.TagDatetime);
            if (text == null)
            {
                throw new FormatException("No EXIF date in " + photoPath);
            }
            return DateTime.ParseExact(text.Trim('\0', ' '), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static FeatureMemoryCache GetCache(FeatureExtractionType feature)
        {
            lock (caches)
            {
                FeatureMemoryCache cache;
                if (!caches.TryGetValue(feature, out cache))
                {
                    cache = new FeatureMemoryCache(feature);
                    caches[feature] = cache;
                }
                return cache;
            }
        }
    }
}
