/*
 * Carries the bitmap that MemoryLimitedLruCache.Put dropped or replaced; Put never raises it for
 * the bitmap it was just given.
 */
using System;
using Android.Graphics;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>A bitmap MemoryLimitedLruCache let go of.</summary>
    public class CachedBitmapWasRemovedEventArgs : EventArgs
    {
        public CachedBitmapWasRemovedEventArgs(Bitmap cachedBitmap)
        {
            CachedBitmap = cachedBitmap;
        }

        public Bitmap CachedBitmap { get; private set; }
    }
}
