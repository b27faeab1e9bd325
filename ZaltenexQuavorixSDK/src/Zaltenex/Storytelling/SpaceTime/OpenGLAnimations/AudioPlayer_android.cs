// Plain stand-in for the maker's AudioPlayer_android: plays through the Android MediaPlayer
// stand-in (no sound here) and reports loading on the UI context.
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Media;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>Plays one music file or URL.</summary>
    public class AudioPlayer_android : IAudioPlayer
    {
        readonly ISynchronizeInvoke uiContext;
        MediaPlayer player;

        public AudioPlayer_android(ISynchronizeInvoke uiContext, Context context)
        {
            this.uiContext = uiContext;
        }

        public event EventHandler<FinishedLoadingAudioEventArgs> FinishedLoadingAudio;

        /// <summary>Loads the music on a worker thread, then raises FinishedLoadingAudio on the UI context.</summary>
        public async Task Initialize(string path, CancellationToken ct)
        {
            await Task.Run(() =>
            {
                var mediaPlayer = new MediaPlayer();
                mediaPlayer.SetDataSource(path);
                mediaPlayer.Prepare();
                player = mediaPlayer;
            }, ct);
            ct.ThrowIfCancellationRequested();

            var handler = FinishedLoadingAudio;
            if (handler != null)
            {
                uiContext.BeginInvoke(handler, new object[] { this, new FinishedLoadingAudioEventArgs(path) });
            }
        }

        public void Play()
        {
            if (player != null)
            {
                player.Start();
            }
        }

        public void Stop()
        {
            if (player != null)
            {
                player.Stop();
            }
        }

        public void Dispose()
        {
            if (player != null)
            {
                player.Release();
                player = null;
            }
        }
    }
}
