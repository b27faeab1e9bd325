/*
 * Base for extractors that read only image meta information: it rejects any source that is not
 * ImageMetaInfoSrc and calls the single-argument InternalExecute.
 */
using System;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public abstract class ImageMetaInfoFeatureExtractor : FeatureExtractor
    {
        public ImageMetaInfoFeatureExtractor(IFeatureCache cache)
            : base(cache)
        {
        }

        protected override object InternalExecute(DataSrc imageInfo, out bool requiresCacheUpdate)
        {
            if (!(imageInfo is ImageMetaInfoSrc))
                throw new Exception("Invalid data source of type " + imageInfo.GetType() + ". It has to be " + typeof(ImageMetaInfoSrc));

            // Always false, so FeatureExtractor.Execute reads these results from a cache but never
            // writes them to it.
            requiresCacheUpdate = false;
            return InternalExecute(imageInfo as ImageMetaInfoSrc);
        }

        protected abstract object InternalExecute(ImageMetaInfoSrc imageInfo);

    }
}
