/*
 * Base for extractors that need pixel data. It rejects sources that are not ImageSrc, runs the
 * optional filter chain in order with each filter receiving the previous filter's output, and
 * hands the final image to the ImageSrc-typed InternalExecute.
 */
using System;
using Zaltenex.ComputerVision.Filters;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public abstract class ImageFeatureExtractor : FeatureExtractor
    {
        private IFilter[] filterChain;

        public ImageFeatureExtractor(IFeatureCache cache, IFilter[] filterChain)
            : base(cache)
        {
            this.filterChain = filterChain;
        }

        protected override object InternalExecute(DataSrc imageInfo, out bool requiresCacheUpdate)
        {
            if (!(imageInfo is ImageSrc))
                throw new Exception("Invalid data source of type " + imageInfo.GetType() + ". It has to be " + typeof(ImageSrc));

            ImageSrc src = imageInfo as ImageSrc;

            // A null chain or null entries are skipped, so the image can reach the subclass
            // unfiltered.
            if (filterChain != null)
            {
                for (int i = 0; i < filterChain.Length; i++)
                {
                    if (filterChain[i] != null)
                    {
                        // The rectangle is rebuilt from the current src, so each filter covers the
                        // whole of the image it receives.
                        src = filterChain[i].Execute(src, new Drawing.Rectangle(0, 0, src.Width, src.Height));
                    }
                }
            }

            // Binds to the ImageSrc overload because src is typed ImageSrc.
            return InternalExecute(src, out requiresCacheUpdate);
        }

        protected abstract object InternalExecute(ImageSrc imageInfo, out bool requiresCacheUpdate);
    }
}
