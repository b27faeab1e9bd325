// Stand-in for Android.Graphics.BitmapFactory: decodes with ImageSharp; drawables have no art, so a
// resource decodes to a blank placeholder bitmap.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    /// <summary>Creates bitmaps from files, streams, bytes and resources.</summary>
    public static class BitmapFactory
    {
        /// <summary>Side of the placeholder a resource decodes to.</summary>
        public const int PlaceholderSize = 48;

        public static Bitmap DecodeFile(string pathName)
        {
            return DecodeFile(pathName, null);
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName))
            {
                return null;
            }
            using (var stream = File.OpenRead(pathName))
            {
                return DecodeStream(stream, null, opts);
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            return DecodeStream(stream, null, null);
        }

        /// <summary>Decodes the stream; null when it holds no image (as on Android).</summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            try
            {
                if (opts != null && opts.InJustDecodeBounds)
                {
                    var info = SixLabors.ImageSharp.Image.Identify(stream);
                    // When the stream holds no image, the sizes keep their old values, whereas
                    // Android sets OutWidth and OutHeight to -1 after a failed decode.
                    if (info != null)
                    {
                        opts.OutWidth = info.Width;
                        opts.OutHeight = info.Height;
                    }
                    return null;
                }
                var image = SixLabors.ImageSharp.Image.Load<Rgba32>(stream);
                // Android's decoder ignores the EXIF orientation, but this stub turns the image
                // upright first, so a photo tagged as rotated comes back with width and height
                // swapped.
                image.Mutate(c => c.AutoOrient());
                if (opts != null && opts.InSampleSize > 1)
                {
                    // The factor is used as given: 3 turns a 300-pixel side into 100, where
                    // Android rounds the factor down to a power of two and gives 150.
                    int sample = opts.InSampleSize;
                    image.Mutate(c => c.Resize(Math.Max(1, image.Width / sample), Math.Max(1, image.Height / sample)));
                }
                if (opts != null)
                {
                    opts.OutWidth = image.Width;
                    opts.OutHeight = image.Height;
                }
                return new Bitmap(image);
            }
            catch (UnknownImageFormatException)
            {
                return null;
            }
            catch (InvalidImageContentException)
            {
                return null;
            }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return DecodeByteArray(data, offset, length, null);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            if (data == null)
            {
                return null;
            }
            using (var stream = new MemoryStream(data, offset, length))
            {
                return DecodeStream(stream, null, opts);
            }
        }

        /// <summary>A drawable resource: a blank placeholder, since drawables have no art here.</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            return DecodeResource(res, id, null);
        }

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts)
        {
            // Resources, id and options are ignored: any id gives the same blank 48-pixel square
            // and leaves the options' sizes unset, unlike Android, which decodes the resource's
            // image.
            return Bitmap.CreateBitmap(PlaceholderSize, PlaceholderSize, Bitmap.Config.Argb8888);
        }

        /// <summary>Decoding options (sample size, bounds only).</summary>
        public class Options : Java.Lang.Object
        {
            public int InSampleSize { get; set; }

            public bool InJustDecodeBounds { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }
    }
}
