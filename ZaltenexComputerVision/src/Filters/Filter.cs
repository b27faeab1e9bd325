/*
 * Base class for image filters: Execute runs the subclass's InternalExecute on a rectangle, then
 * wraps the result in a new ImageSrc.
 */
using Zaltenex.Drawing;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Filters
{
    public abstract class Filter : IFilter
    {
        protected Filter()
        {
        }

        public ImageSrc Execute(ImageSrc img, Rectangle rect)
        {
            ImageSrc filtered = InternalExecute(img, rect);

            // The output keeps the input's Url but takes its pixel data, format and size from the
            // filtered image.
            return new ImageSrc(img.Url, filtered.BaseObject, filtered.DataPtr, filtered.ColorFormat, filtered.Width, filtered.Height);
        }

        protected abstract ImageSrc InternalExecute(ImageSrc img, Rectangle rect);
    }
}
