// Plain stand-in for the maker's wave-form view: keeps the wave form it is given (nothing is
// drawn here).
using Android.Content;
using Android.Util;

namespace Zaltenex.QuavorixSDK.Views.CustomSeekBar
{
    /// <summary>Shows a music's wave form with its beats.</summary>
    public class WaveFormView_android : Android.Views.View
    {
        public WaveFormView_android(Context context) : base(context)
        {
        }

        public WaveFormView_android(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float[] WaveForm { get; private set; }

        public float FrameDuration { get; private set; }

        public int[] Beats { get; private set; }

        public void SetWaveForm(float[] waveForm, float frameDuration, int[] beats)
        {
            WaveForm = waveForm;
            FrameDuration = frameDuration;
            Beats = beats;
            Invalidate();
        }
    }
}
