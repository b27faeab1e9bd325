using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using SixLabors.ImageSharp.Processing;
using Zaltenex.Geographic;
using Zaltenex.Serialization;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Helpers of the SDK's Android side.</summary>
    public static class Utils_android
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Milliseconds since 1970-01-01 UTC, as Java and Android count time; a local time is converted to UTC first, an unspecified one is taken as UTC.</summary>
        public static long ToUnixTimestamp(this DateTime time)
        {
            return (long)((time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time) - Epoch).TotalMilliseconds;
        }

        /// <summary>The UTC time of a count of milliseconds since 1970-01-01 UTC.</summary>
        public static DateTime TimeFromUnixTimestamp(long milliseconds)
        {
            return Epoch.AddMilliseconds(milliseconds);
        }

        /// <summary>Shows the view (visible and enabled again) with a fade of the given milliseconds, then calls done (may be null).</summary>
        public static void FadeIn(View view, int milliseconds, Action done)
        {
            view.Visibility = ViewStates.Visible;
            view.Enabled = true;
            view.Alpha = 1f;
            Fade(view, new AlphaAnimation(0f, 1f), milliseconds, done);
        }

        /// <summary>Disables the view and fades it out over the given milliseconds; it is then invisible, and done (may be null) is called.</summary>
        public static void FadeOut(View view, int milliseconds, Action done)
        {
            view.Enabled = false;
            Fade(view, new AlphaAnimation(1f, 0f), milliseconds, () =>
            {
                view.Visibility = ViewStates.Invisible;
                if (done != null)
                {
                    done();
                }
            });
        }

        static void Fade(View view, AlphaAnimation animation, int milliseconds, Action done)
        {
            animation.Duration = milliseconds;
            if (done != null)
            {
                animation.AnimationEnd += (sender, e) => done();
            }
            view.StartAnimation(animation);
        }

        /// <summary>The folder the app keeps temporary files in (created if missing).</summary>
        public static string GetCachePath()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Quavorix");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Free space, in MB, on the disk that holds the path.</summary>
        public static float GetFreeMB(string path)
        {
            return new DriveInfo(path).AvailableFreeSpace / (1024f * 1024f);
        }

        /// <summary>Serializes the object into a file of that name in the cache folder and returns its path (to hand large objects between screens).</summary>
        public static string SerializeToTempFile(string fileName, object graph)
        {
            string path = System.IO.Path.Combine(GetCachePath(), fileName);
            File.WriteAllBytes(path, SerializationTools.SerializeBinarySerializer(graph));
            return path;
        }

        /// <summary>The object a file written by SerializeToTempFile holds.</summary>
        public static object DeserializeFromFile(string path)
        {
            return SerializationTools.DeSerializeBinarySerializer(File.ReadAllBytes(path));
        }

        /// <summary>The photo's thumbnail from the gallery (micro: the small square kind); null when the gallery has none.</summary>
        public static Bitmap GetThumbnail(this GeoTimeRecord record, ContentResolver resolver, bool micro)
        {
            long id = Convert.ToInt64(record.OriginalName.Substring(record.OriginalName.LastIndexOf('/') + 1));
            return MediaStore.Images.Thumbnails.GetThumbnail(resolver, id, micro ? ThumbnailKind.MicroKind : ThumbnailKind.MiniKind, null);
        }

        /// <summary>A grey copy of the bitmap.</summary>
        public static Bitmap ToGrayscale(Bitmap bitmap)
        {
            return new Bitmap(bitmap.Image.Clone(context => context.Grayscale()));
        }

        /// <summary>Removes every child of the group, first letting go of their drawables when unbind is set.</summary>
        public static void RemoveChildren(ViewGroup group, bool unbind)
        {
            if (unbind)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Quavorix.UnbindDrawables(group.GetChildAt(i));
                }
            }
            group.RemoveAllViews();
        }

        /// <summary>Gives the dialog a title that may take several lines (a plain title is cut to one).</summary>
        public static void SetLongTitle(this AlertDialog dialog, string title)
        {
            TextView view = new TextView(dialog.Context);
            view.Text = title;
            view.SetSingleLine(false);
            view.SetPadding(Quavorix.DpiToPixels(16), Quavorix.DpiToPixels(16), Quavorix.DpiToPixels(16), Quavorix.DpiToPixels(8));
            dialog.SetCustomTitle(view);
        }
    }
}
