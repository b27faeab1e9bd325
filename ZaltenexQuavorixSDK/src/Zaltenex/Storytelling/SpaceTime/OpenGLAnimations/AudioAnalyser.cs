// Plain stand-in for the maker's AudioAnalyser: no audio is decoded, so the wave form is flat and
// there are no beats.
namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations
{
    /// <summary>The wave form and beats of a story's music.</summary>
    public class AudioAnalyser
    {
        /// <summary>Seconds per wave-form sample.</summary>
        const float FrameDuration = 0.1f;

        readonly float durationSeconds;

        public AudioAnalyser(float durationSeconds)
        {
            this.durationSeconds = durationSeconds;
        }

        /// <summary>One level (0..1) per frame; all zero here.</summary>
        public float[] GetWaveFormArray()
        {
            return new float[(int)(durationSeconds / FrameDuration)];
        }

        public float GetFrameDuration()
        {
            return FrameDuration;
        }

        /// <summary>The frames holding a beat; none here.</summary>
        public int[] GetBeatsIdxs()
        {
            return new int[0];
        }
    }
}
