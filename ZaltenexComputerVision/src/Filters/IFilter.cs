/*
 * Contract for a filter that maps an image and a rectangle to an image.
 */
using Zaltenex.Drawing;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Filters
{
    public interface IFilter
    {
        ImageSrc Execute(ImageSrc img, Rectangle rect);
    }
}
