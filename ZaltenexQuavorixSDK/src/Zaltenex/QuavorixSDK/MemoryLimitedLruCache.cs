using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>
    /// Bitmaps by key, up to a number of bytes in all; when full, the least recently used ones
    /// are dropped and handed to CachedBitmapWasRemoved.
    /// </summary>
    public class MemoryLimitedLruCache
    {
        readonly long maxBytes;
        readonly LinkedList<KeyValuePair<string, Bitmap>> order = new LinkedList<KeyValuePair<string, Bitmap>>();
        readonly Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>> byKey = new Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>>();
        long bytes;

        public MemoryLimitedLruCache(long maxBytes)
        {
            this.maxBytes = maxBytes;
        }

        /// <summary>Raised, outside the cache's lock, for each bitmap that was dropped or replaced.</summary>
        public event EventHandler<CachedBitmapWasRemovedEventArgs> CachedBitmapWasRemoved;

        /// <summary>The bitmap kept under the key, now the most recently used; null when none.</summary>
        public Bitmap Get(string key)
        {
            lock (order)
            {
                LinkedListNode<KeyValuePair<string, Bitmap>> node;
                if (!byKey.TryGetValue(key, out node))
                {
                    return null;
                }
                order.Remove(node);
                order.AddFirst(node);
                return node.Value.Value;
            }
        }

        public void Put(string key, Bitmap bitmap)
        {
            List<Bitmap> removed = new List<Bitmap>();
            lock (order)
            {
                LinkedListNode<KeyValuePair<string, Bitmap>> old;
                if (byKey.TryGetValue(key, out old))
                {
                    Drop(old, removed);
                }
                byKey[key] = order.AddFirst(new KeyValuePair<string, Bitmap>(key, bitmap));
                bytes += SizeOf(bitmap);
                while (bytes > maxBytes && order.Count > 1)
                {
                    Drop(order.Last, removed);
                }
            }
            foreach (Bitmap bitmap1 in removed)
            {
                if (CachedBitmapWasRemoved != null && bitmap1 != bitmap)
                {
                    CachedBitmapWasRemoved(this, new CachedBitmapWasRemovedEventArgs(bitmap1));
                }
            }
        }

        void Drop(LinkedListNode<KeyValuePair<string, Bitmap>> node, List<Bitmap> removed)
        {
            order.Remove(node);
            byKey.Remove(node.Value.Key);
            bytes -= SizeOf(node.Value.Value);
            removed.Add(node.Value.Value);
        }

        static long SizeOf(Bitmap bitmap)
        {
            return (long)bitmap.Width * bitmap.Height * 4;
        }
    }
}
