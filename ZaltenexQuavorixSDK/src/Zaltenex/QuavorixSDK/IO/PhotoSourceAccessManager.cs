using System;
using Android.Graphics;
using Zaltenex.ComputerVision;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.QuavorixSDK.IO
{
    /// <summary>
    /// Decodes a photo file, reduced so that its longer side is about MaxSide pixels, and hands
    /// its RGBA pixels to the extractors; Unlock frees the decoded bitmap.
    /// </summary>
    internal class PhotoSourceAccessManager : IDataSrcAccessManager
    {
        /// <summary>The longer side photos are reduced to before extraction.</summary>
        public const int MaxSide = 128;

        public DataSrc Lock(string url, object baseObject)
        {
            var bounds = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(url, bounds);
            int sample = 1;
            while (Math.Max(bounds.OutWidth, bounds.OutHeight) / (sample * 2) >= MaxSide)
            {
                sample *= 2;
            }

            Bitmap bitmap = BitmapFactory.DecodeFile(url, new BitmapFactory.Options { InSampleSize = sample });
            if (bitmap == null)
            {
                throw new ArgumentException("Not a readable photo: " + url);
            }
            return new ImageSrc(url, bitmap, bitmap.LockPixels(), ColorFormat.RGBA, bitmap.Width, bitmap.Height);
        }

        public void Unlock(DataSrc dataSrc)
        {
            var bitmap = (Bitmap)dataSrc.BaseObject;
            bitmap.UnlockPixels();
            bitmap.Recycle();
        }
    }
}
