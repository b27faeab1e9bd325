// Plain stand-in: the argument of IAudioPlayer.FinishedLoadingAudio.
using System;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>The music that finished loading.</summary>
    public class FinishedLoadingAudioEventArgs : EventArgs
    {
        public FinishedLoadingAudioEventArgs(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
