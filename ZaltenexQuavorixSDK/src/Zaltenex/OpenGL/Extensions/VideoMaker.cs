// Plain stand-in for the maker's video exporter (offline render and MP4 encoding): there is no
// encoder here, so the "video" it writes is the story's photos as a Motion-JPEG stream (one JPEG
// per photo, in playing order) in the cache folder.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK.IO;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.OpenGL.Extensions
{
    /// <summary>Writes a story to a video file on a worker thread; its events are raised on the UI context.</summary>
    public class VideoMaker
    {
        /// <summary>The file name of the video, in the cache folder.</summary>
        public const string FileName = "QuavorixStory.mjpeg";

        readonly ISynchronizeInvoke uiContext;
        CancellationTokenSource making;

        public VideoMaker(ISynchronizeInvoke uiContext, ISynchronizeInvoke renderingContext)
        {
            this.uiContext = uiContext;
        }

        /// <summary>The video is written; the argument is its path.</summary>
        public event EventHandler<string> SavedInDisk;

        public event EventHandler<Exception> ErrorMakingVideo;

        /// <summary>How far the video is, 0..1.</summary>
        public event EventHandler<float> ProgressChanged;

        /// <summary>Cancel stopped the making (the argument is true); the partial file is deleted.</summary>
        public event EventHandler<bool> WasCanceled;

        /// <summary>
        /// Writes the timeline's photos at the given size; with reuse, a video already written is
        /// handed back as it is.
        /// </summary>
        public void MakeVideo(SizeF size, AnimationTemplateTimeline timeline, StorySettings settings, ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader, float duration, bool reuse, string musicPath)
        {
            var run = new CancellationTokenSource();
            making = run;
            string path = System.IO.Path.Combine(Utils_android.GetCachePath(), FileName);
            Task.Run(() =>
            {
                try
                {
                    if (!reuse || !File.Exists(path))
                    {
                        if (!Write(path, timeline, new TextureLoader_android((int)size.Width, (int)size.Height), run.Token))
                        {
                            File.Delete(path);
                            Raise(WasCanceled, true);
                            return;
                        }
                    }
                    Raise(SavedInDisk, path);
                }
                catch (Exception ex)
                {
                    Raise(ErrorMakingVideo, ex);
                }
            });
        }

        /// <summary>Writes the frames; false when cancelled.</summary>
        bool Write(string path, AnimationTemplateTimeline timeline, TextureLoader_android loader, CancellationToken ct)
        {
            var photos = timeline.GetAllSelectedPhotos();
            using (var file = File.Create(path))
            {
                for (int i = 0; i < photos.Count; i++)
                {
                    if (ct.IsCancellationRequested)
                    {
                        return false;
                    }
                    Texture frame = loader.Load(photos[i]);
                    if (frame != null)
                    {
                        frame.Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 85, file);
                        frame.Bitmap.Recycle();
                    }
                    Raise(ProgressChanged, (i + 1f) / photos.Count);
                }
            }
            return !ct.IsCancellationRequested;
        }

        public void Cancel()
        {
            if (making != null)
            {
                making.Cancel();
            }
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                uiContext.BeginInvoke(handler, new object[] { this, args });
            }
        }
    }
}
