// Stand-in for Android.Media.MediaScannerConnection: there is no media database to update; the
// scanned paths are recorded.
using System.Collections.Generic;

namespace Android.Media
{
    /// <summary>Asks the media scanner to add files to the gallery (here: records them).</summary>
    public class MediaScannerConnection : Java.Lang.Object
    {
        /// <summary>Every path handed to ScanFile, in order.</summary>
        public static List<string> ScannedPaths { get; } = new List<string>();

        public static void ScanFile(Android.Content.Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback)
        {
            lock (ScannedPaths)
            {
                ScannedPaths.AddRange(paths);
            }
        }

        /// <summary>Told when a scan ends (never called here).</summary>
        public interface IOnScanCompletedListener
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }
    }
}
