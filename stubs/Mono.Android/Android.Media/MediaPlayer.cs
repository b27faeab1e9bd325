// Stand-in for Android.Media.MediaPlayer: there is no audio device; it records its source and
// whether it would be playing.
using System;

namespace Android.Media
{
    /// <summary>Plays an audio file or stream (here: keeps its state only).</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public string DataSource { get; private set; }

        public bool IsPrepared { get; private set; }

        public bool IsPlaying { get; private set; }

        public bool IsReleased { get; private set; }

        /// <summary>The player whose sound is heard now (the last one started and not stopped), or null.</summary>
        public static MediaPlayer Playing { get; private set; }

        public void SetDataSource(string path)
        {
            DataSource = path;
        }

        public void Prepare()
        {
            if (DataSource == null)
            {
                throw new InvalidOperationException("No data source");
            }
            IsPrepared = true;
        }

        public void Start()
        {
            if (!IsPrepared)
            {
                throw new InvalidOperationException("Not prepared");
            }
            IsPlaying = true;
            Playing = this;
        }

        public void Pause()
        {
            IsPlaying = false;
            if (Playing == this)
            {
                Playing = null;
            }
        }

        public void Stop()
        {
            IsPlaying = false;
            IsPrepared = false;
            if (Playing == this)
            {
                Playing = null;
            }
        }

        public void Release()
        {
            Stop();
            IsReleased = true;
        }
    }
}
