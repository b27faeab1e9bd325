// Stand-in for Android.Provider.MediaStore: the media provider's Uris and columns with Android's real
// values. The images table is filled by LoadPhotoFolder from a folder of image files (what the phone's
// media scanner would do): date taken and GPS from EXIF (read with ImageSharp), bucket = folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    /// <summary>The contract between the media provider and applications.</summary>
    public sealed class MediaStore
    {
        /// <summary>Audio files.</summary>
        public sealed class Audio
        {
            public sealed class Media
            {
                public static Uri ExternalContentUri { get; } = Uri.Parse("content://media/external/audio/media");
            }
        }

        /// <summary>Image files.</summary>
        public sealed class Images
        {
            /// <summary>The images table: one row per photo on the phone.</summary>
            public sealed class Media
            {
                static readonly string[] Extensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

                public static Uri ExternalContentUri { get; } = Uri.Parse("content://media/external/images/media");

                public static class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string Data = "_data";
                    public const string DisplayName = "_display_name";
                    public const string MimeType = "mime_type";
                    public const string Size = "_size";
                    public const string DateAdded = "date_added";
                    public const string DateModified = "date_modified";
                    public const string DateTaken = "datetaken";
                    public const string Latitude = "latitude";
                    public const string Longitude = "longitude";
                    public const string Orientation = "orientation";
                    public const string Width = "width";
                    public const string Height = "height";
                    public const string BucketId = "bucket_id";
                    public const string BucketDisplayName = "bucket_display_name";
                }

                /// <summary>
                /// Replaces the images table with the image files under directory (subfolders too) and returns how
                /// many were found. datetaken is EXIF DateTimeOriginal read in the phone's time zone (else the file
                /// time), in UTC milliseconds; latitude/longitude come from EXIF GPS (else NULL).
                /// </summary>
                public static int LoadPhotoFolder(string directory)
                {
                    ContentResolver.ClearRows(ExternalContentUri);
                    string[] files = Directory.GetFiles(directory, "*", SearchOption.AllDirectories)
                        .Where(f => Extensions.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                        .OrderBy(f => f, StringComparer.Ordinal).ToArray();
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Ids run from 1 to n in ordinal path order, so adding a file renumbers
                        // every file sorted after it, unlike Android's row ids, which stay with
                        // their row.
                        ContentResolver.AddRow(ExternalContentUri, ReadRow(i + 1, files[i]));
                    }
                    return files.Length;
                }

                static Dictionary<string, object> ReadRow(long id, string file)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    string folder = fileInfo.DirectoryName;
                    IImageFormat format;
                    IImageInfo info = Image.Identify(file, out format);
                    ExifProfile exif = info?.Metadata.ExifProfile;
                    DateTime taken = fileInfo.LastWriteTimeUtc;
                    string original = exif?.GetValue(ExifTag.DateTimeOriginal)?.Value;
                    DateTime parsed;
                    if (original != null && DateTime.TryParseExact(original.Trim('\0', ' '), "yyyy:MM:dd HH:mm:ss", null, System.Globalization.DateTimeStyles.AssumeLocal, out parsed))
                    {
                        taken = parsed.ToUniversalTime();
                    }
                    ushort orientation = exif?.GetValue(ExifTag.Orientation)?.Value ?? 1;
                    // date_added here is the file's creation time, while Android stores when the
                    // provider first added the item. Latitude and longitude are filled from EXIF
                    // whenever it has them, while Android from version 10 leaves those columns
                    // null.
                    return new Dictionary<string, object>
                    {
                        { InterfaceConsts.Id, id },
                        { InterfaceConsts.Data, fileInfo.FullName },
                        { InterfaceConsts.DisplayName, fileInfo.Name },
                        { InterfaceConsts.MimeType, format?.DefaultMimeType },
                        { InterfaceConsts.Size, fileInfo.Length },
                        { InterfaceConsts.DateAdded, new DateTimeOffset(fileInfo.CreationTimeUtc).ToUnixTimeSeconds() },
                        { InterfaceConsts.DateModified, new DateTimeOffset(fileInfo.LastWriteTimeUtc).ToUnixTimeSeconds() },
                        { InterfaceConsts.DateTaken, new DateTimeOffset(taken).ToUnixTimeMilliseconds() },
                        { InterfaceConsts.Latitude, Degrees(exif, ExifTag.GPSLatitude, ExifTag.GPSLatitudeRef, "S") },
                        { InterfaceConsts.Longitude, Degrees(exif, ExifTag.GPSLongitude, ExifTag.GPSLongitudeRef, "W") },
                        { InterfaceConsts.Orientation, orientation == 6 ? 90 : orientation == 3 ? 180 : orientation == 8 ? 270 : 0 },
                        { InterfaceConsts.Width, info?.Width },
                        { InterfaceConsts.Height, info?.Height },
                        { InterfaceConsts.BucketId, JavaHashCode(folder.ToLowerInvariant()) },
                        { InterfaceConsts.BucketDisplayName, System.IO.Path.GetFileName(folder) },
                    };
                }

                /// <summary>EXIF degrees/minutes/seconds as signed decimal degrees, or null when absent.</summary>
                static object Degrees(ExifProfile exif, ExifTag<Rational[]> tag, ExifTag<string> reference, string negative)
                {
                    Rational[] parts = exif?.GetValue(tag)?.Value;
                    if (parts == null || parts.Length < 3)
                    {
                        return null;
                    }
                    double degrees = parts[0].ToDouble() + parts[1].ToDouble() / 60 + parts[2].ToDouble() / 3600;
                    return exif.GetValue(reference)?.Value?.Trim('\0', ' ') == negative ? -degrees : degrees;
                }

                /// <summary>Java's String.hashCode, which Android uses for bucket_id.</summary>
                static int JavaHashCode(string text)
                {
                    int hash = 0;
                    foreach (char c in text)
                    {
                        hash = unchecked(31 * hash + c);
                    }
                    return hash;
                }
            }

            /// <summary>Thumbnails of the images table's photos.</summary>
            public sealed class Thumbnails
            {
                /// <summary>The photo with this _id decoded and scaled to fit the kind's size, or null when there is none.</summary>
                public static Bitmap GetThumbnail(ContentResolver cr, long origId, ThumbnailKind kind, BitmapFactory.Options options)
                {
                    string path;
                    using (ICursor cursor = cr.Query(Media.ExternalContentUri, new[] { Media.InterfaceConsts.Data }, Media.InterfaceConsts.Id + "=?", new[] { origId.ToString() }, null))
                    {
                        path = cursor.MoveToFirst() ? cursor.GetString(0) : null;
                    }
                    Bitmap bitmap = path == null ? null : BitmapFactory.DecodeFile(path, options);
                    if (bitmap == null)
                    {
                        return null;
                    }
                    // FullScreenKind, like any kind other than MicroKind, gets the mini bounds
                    // here. For example, a 4000 x 3000 photo scales by 0.128 to 512 x 384 for
                    // mini, and by 0.024 to 96 x 72 for micro. Photos already within the bounds
                    // come back unscaled and are never enlarged.
                    int maxWidth = kind == ThumbnailKind.MicroKind ? 96 : 512;
                    int maxHeight = kind == ThumbnailKind.MicroKind ? 96 : 384;
                    double scale = Math.Min(1, Math.Min((double)maxWidth / bitmap.Width, (double)maxHeight / bitmap.Height));
                    return scale == 1 ? bitmap : Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
                }
            }
        }
    }
}
