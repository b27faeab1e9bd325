// Plain stand-in for the maker's audio player contract (the theme engine's music).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>Loads a music file and plays it.</summary>
    public interface IAudioPlayer : IDisposable
    {
        event EventHandler<FinishedLoadingAudioEventArgs> FinishedLoadingAudio;

        Task Initialize(string path, CancellationToken ct);

        void Play();

        void Stop();
    }
}
