// Plain stand-in for the maker's theme-animation player: no animation is rendered. Preparing
// writes the titles (if asked) and loads each photo as a texture; playing then runs on a timer
// over the story's length, sending the shown photo as the frame to the rendering context, and
// finishes at the end. State changes and progress are raised on the UI context.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Zaltenex.OpenGL;
using Zaltenex.OpenGL.Extensions.IO;
using Zaltenex.Storytelling.SpaceTime.OpenGLAnimations;
using Zaltenex.Storytelling.SpaceTime.Timeline;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Prepares and plays a story's timeline, frame by frame.</summary>
    public abstract class VideoPlayer : IDisposable
    {
        readonly ISynchronizeInvoke uiContext;
        readonly ISynchronizeInvoke renderingContext;
        readonly int framesPerSecond;
        readonly object sync = new object();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly List<string> stateHistory = new List<string>();

        // What is shown when: (end second, photo path), in playing order.
        List<Tuple<float, string>> schedule = new List<Tuple<float, string>>();
        float totalSeconds;
        float elapsedSeconds;
        bool renderingStarted;
        int playCount;
        CancellationTokenSource run;

        protected VideoPlayer(ISynchronizeInvoke uiContext, ISynchronizeInvoke renderingContext, int canvasWidth, float scale, ThemeMapConfigManager mapConfig, ThemeConfig.IBrandedSettingsLoader brandedSettingsLoader, int framesPerSecond, string musicUrl, bool editedMusic)
        {
            this.uiContext = uiContext;
            this.renderingContext = renderingContext;
            this.framesPerSecond = Math.Max(1, framesPerSecond);
            BrandedSettingsLoader = brandedSettingsLoader;
            MusicUrl = musicUrl;
            MapBaseUrl = mapConfig == null ? null : mapConfig.MapBaseUrl;
            MapExtention = mapConfig == null ? null : mapConfig.MapExtension;
            AsyncMapReader = new AsyncTextureReader(uiContext);
        }

        public event EventHandler PlayCalled;

        public event EventHandler PlayStarted;

        public event EventHandler StartPreparing;

        /// <summary>Raised on the rendering context with each frame.</summary>
        public event EventHandler<FrameAnimatedEventArgs> FrameAnimated_RenderingContext;

        /// <summary>Raised on the rendering context before the first frame of a run.</summary>
        public event EventHandler<BeforeStartRenderingEventArgs> BeforeStartRendering_RenderingContext;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<ErrorOccurredEventArgs> WarningOccurred;

        public event EventHandler<BeforePlayProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<VideoPlayerStateChangedEventArgs> VideoPlayerStateChanged;

        public event EventHandler<AudioAnalyser> AudioPrepared;

        public VideoPlayerState CurrentState { get; private set; }

        public string MusicUrl { get; private set; }

        /// <summary>A branded theme's music; none here.</summary>
        public string BrandedMusicUrl
        {
            get { return null; }
        }

        public string BrandedMusicName
        {
            get { return null; }
        }

        public ThemeConfig.IBrandedSettingsLoader BrandedSettingsLoader { get; private set; }

        /// <summary>The map tiles the story uses (none are read here).</summary>
        public AsyncTextureReader AsyncMapReader { get; private set; }

        public string MapBaseUrl { get; private set; }

        public string MapExtention { get; private set; }

        /// <summary>The photo as a texture of the canvas size, or null when it cannot be read.</summary>
        protected abstract Texture LoadTexture(string path);

        /// <summary>
        /// Prepares the timeline on a worker thread (titles if asked, then one texture per photo,
        /// reporting progress), then plays it from the start.
        /// </summary>
        public void StartPreparingPlayer(AnimationTemplateTimeline timeline, StorySettings settings, bool calculateTitles, string musicUrl, bool editedMusic)
        {
            CancellationTokenSource newRun = Restart();
            MusicUrl = musicUrl;
            SetState(VideoPlayerState.Preparing);
            RaiseOnUI(StartPreparing, EventArgs.Empty);
            Task.Run(() =>
            {
                try
                {
                    Prepare(timeline, settings, calculateTitles, newRun.Token);
                    if (newRun.IsCancellationRequested)
                    {
                        return;
                    }
                    SetState(VideoPlayerState.ReadyToPlay);
                    RaiseOnUI(AudioPrepared, new AudioAnalyser(totalSeconds));
                    Play(false);
                }
                catch (Exception ex)
                {
                    SetState(VideoPlayerState.Failed);
                    RaiseOnUI(ErrorOccurred, new ErrorOccurredEventArgs("VideoPlayer", CommonResources.QuavorixStrings.ERROR_PLAY_VIDEO, ex.Message, ex, StateHistory(), true));
                }
            });
        }

        /// <summary>Writes the titles if asked, works out which photo shows when, and loads the photos.</summary>
        void Prepare(AnimationTemplateTimeline timeline, StorySettings settings, bool calculateTitles, CancellationToken ct)
        {
            if (calculateTitles)
            {
                new TimelineTitleCreation_V1_0(null, settings.UseLocations, settings.ShowDates, null, null).WriteTitles(timeline);
            }

            var newSchedule = new List<Tuple<float, string>>();
            float end = 0;
            string lastPhoto = timeline.GetAllSelectedPhotos().FirstOrDefault();
            for (int i = 0; i < timeline.Count; i++)
            {
                TemplateAnimationEntry entry = timeline.GetEntry(i);
                if (entry.Photos.Length == 0)
                {
                    end += entry.Duration;
                    newSchedule.Add(Tuple.Create(end, lastPhoto));
                }
                foreach (var photo in entry.Photos)
                {
                    end += entry.Duration;
                    lastPhoto = photo.Record.Name;
                    newSchedule.Add(Tuple.Create(end, lastPhoto));
                }
            }

            // Photos loaded for an earlier run are kept; those the story no longer shows are freed.
            var paths = newSchedule.Select(s => s.Item2).Where(p => p != null).Distinct().ToList();
            for (int i = 0; i < paths.Count; i++)
            {
                if (ct.IsCancellationRequested)
                {
                    return;
                }
                bool loaded;
                lock (sync)
                {
                    loaded = textures.ContainsKey(paths[i]);
                }
                if (!loaded)
                {
                    Texture texture = LoadTexture(paths[i]);
                    if (texture == null)
                    {
                        RaiseOnUI(WarningOccurred, new ErrorOccurredEventArgs("VideoPlayer", null, "Photo not readable: " + paths[i], null, StateHistory(), false));
                    }
                    lock (sync)
                    {
                        textures[paths[i]] = texture;
                    }
                }
                RaiseOnUI(ProgressChanged, new BeforePlayProgressChangedEventArgs((i + 1f) / paths.Count, ProgressCategory.Preparing));
            }

            lock (sync)
            {
                if (ct.IsCancellationRequested)
                {
                    return;
                }
                foreach (string unused in textures.Keys.Except(paths).ToList())
                {
                    if (textures[unused] != null)
                    {
                        textures[unused].Bitmap.Recycle();
                    }
                    textures.Remove(unused);
                }
                schedule = newSchedule;
                totalSeconds = end;
                elapsedSeconds = 0;
                renderingStarted = false;
            }
        }

        /// <summary>Plays from where the story is (the start, or where it was paused).</summary>
        public void Play(bool resume)
        {
            CancellationTokenSource playRun;
            int play;
            lock (sync)
            {
                if (CurrentState != VideoPlayerState.ReadyToPlay && CurrentState != VideoPlayerState.Paused)
                {
                    return;
                }
                playRun = run;
                play = ++playCount;
            }
            RaiseOnUI(PlayCalled, EventArgs.Empty);
            SetState(VideoPlayerState.Playing);
            RaiseOnUI(PlayStarted, EventArgs.Empty);
            Task.Run(() => RunFrames(play, playRun.Token));
        }

        /// <summary>Sends frames until the story ends, or until a pause, stop or a later Play ends this run.</summary>
        async Task RunFrames(int play, CancellationToken ct)
        {
            float step = 1f / framesPerSecond;
            if (!renderingStarted)
            {
                renderingStarted = true;
                renderingContext.Invoke(new Action(() => Raise(BeforeStartRendering_RenderingContext, new BeforeStartRenderingEventArgs())), null);
            }
            while (!ct.IsCancellationRequested && CurrentState == VideoPlayerState.Playing && play == playCount)
            {
                float pos;
                Texture frame;
                lock (sync)
                {
                    pos = totalSeconds <= 0 ? 1f : Math.Min(1f, elapsedSeconds / totalSeconds);
                    frame = FrameAt(elapsedSeconds);
                }
                renderingContext.BeginInvoke(new Action(() => Raise(FrameAnimated_RenderingContext, new FrameAnimatedEventArgs(pos, frame))), null);
                if (pos >= 1f)
                {
                    SetState(VideoPlayerState.Finished);
                    return;
                }
                try
                {
                    await Task.Delay(TimeSpan.FromSeconds(step), ct);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
                lock (sync)
                {
                    if (CurrentState == VideoPlayerState.Playing && play == playCount)
                    {
                        elapsedSeconds += step;
                    }
                }
            }
        }

        Texture FrameAt(float second)
        {
            foreach (var shown in schedule)
            {
                if (second < shown.Item1 || shown == schedule[schedule.Count - 1])
                {
                    Texture texture;
                    return shown.Item2 != null && textures.TryGetValue(shown.Item2, out texture) ? texture : null;
                }
            }
            return null;
        }

        public void Pause()
        {
            lock (sync)
            {
                if (CurrentState != VideoPlayerState.Playing)
                {
                    return;
                }
            }
            SetState(VideoPlayerState.Paused);
        }

        /// <summary>Readies a paused story to play on (its textures are still loaded here).</summary>
        public void Resume()
        {
        }

        /// <summary>Stops preparing or playing; the player is back to None.</summary>
        public void Stop()
        {
            Restart();
            SetState(VideoPlayerState.None);
        }

        /// <summary>The first photo as a JPEG, scaled to size if given; null before any photo is loaded.</summary>
        public byte[] GetCoverImageAsJpg()
        {
            return GetCoverImageAsJpg(null);
        }

        public byte[] GetCoverImageAsJpg(Zaltenex.Drawing.Size? size)
        {
            Texture cover;
            lock (sync)
            {
                cover = schedule.Select(s => s.Item2).Where(p => p != null && textures.ContainsKey(p)).Select(p => textures[p]).FirstOrDefault(t => t != null);
            }
            if (cover == null || cover.Bitmap == null || cover.Bitmap.IsRecycled)
            {
                return null;
            }
            Bitmap image = size.HasValue ? Bitmap.CreateScaledBitmap(cover.Bitmap, size.Value.Width, size.Value.Height, true) : cover.Bitmap;
            using (var stream = new MemoryStream())
            {
                image.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                return stream.ToArray();
            }
        }

        /// <summary>Where the music is on the device: nothing is downloaded here, so its address.</summary>
        public string GetLocalMusicPath()
        {
            return MusicUrl;
        }

        public void Dispose()
        {
            Stop();
            lock (sync)
            {
                foreach (var texture in textures.Values)
                {
                    if (texture != null && texture.Bitmap != null)
                    {
                        texture.Bitmap.Recycle();
                    }
                }
                textures.Clear();
            }
        }

        CancellationTokenSource Restart()
        {
            lock (sync)
            {
                if (run != null)
                {
                    run.Cancel();
                }
                run = new CancellationTokenSource();
                return run;
            }
        }

        void SetState(VideoPlayerState state)
        {
            lock (sync)
            {
                CurrentState = state;
                stateHistory.Add(state.ToString());
            }
            RaiseOnUI(VideoPlayerStateChanged, new VideoPlayerStateChangedEventArgs(state));
        }

        string StateHistory()
        {
            lock (sync)
            {
                return string.Join(" > ", stateHistory);
            }
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        void RaiseOnUI<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                uiContext.BeginInvoke(handler, new object[] { this, args });
            }
        }

        void RaiseOnUI(EventHandler handler, EventArgs args)
        {
            if (handler != null)
            {
                uiContext.BeginInvoke(handler, new object[] { this, args });
            }
        }
    }
}
