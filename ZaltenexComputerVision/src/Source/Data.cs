/*
 * Describes the inputs that extractors read. DataSrc carries a url, a required base object and a
 * settable id. ImageSrc adds a pixel buffer with its format and size, and ImageMetaInfoSrc adds
 * nothing to DataSrc.
 */
using System;

namespace Zaltenex.ComputerVision.Source
{
    public class DataSrc
    {
        public DataSrc(string url, object baseObject)
        {
            if (baseObject == null)
                throw new ArgumentNullException("baseObject");

            Url = url;
            BaseObject = baseObject;
        }

        public String Url { get; private set; }

        public Object BaseObject { get; private set; }

        /// <summary>
        /// Settable after construction: FeatureExtractorManager copies the photo id here after
        /// locking, and an id of 0 makes caches key by Url.
        /// </summary>
        public int Id { get; set; }
    }

    public class ImageSrc : DataSrc
    {
        public ImageSrc(string url, object baseObject, IntPtr dataPtr, ColorFormat colorFormat, int width, int height)
            : base(url, baseObject)
        {
            // Only the sizes are checked; DataPtr is stored as given.
            if (width < 1)
                throw new ArgumentException("Invalid width");

            if (height < 1)
                throw new ArgumentException("Invalid height");

            DataPtr = dataPtr;
            ColorFormat = colorFormat;
            Width = width;
            Height = height;
        }

        public IntPtr DataPtr { get; private set; }

        public ColorFormat ColorFormat { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public class ImageMetaInfoSrc : DataSrc
    {
        public ImageMetaInfoSrc(string url, object baseObject) 
            : base(url, baseObject)
        {

        }
    }
}
