// Plain stand-in for the maker's round progress ring: keeps its progress; drawing is not needed
// here (the host shows views' state, not pixels).
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Zaltenex.QuavorixSDK.Views.CustomSeekBar
{
    /// <summary>A ring that fills clockwise as progress goes from 0 to 1.</summary>
    public class RoundProgressBar_android : Drawable
    {
        public RoundProgressBar_android(RectF rect, int strokeWidth, int margin, Color progressColor, Color backgroundColor)
        {
            Rect = rect;
            ProgressColor = progressColor;
            BackgroundColor = backgroundColor;
        }

        public RectF Rect { get; private set; }

        public Color ProgressColor { get; private set; }

        public Color BackgroundColor { get; private set; }

        /// <summary>The shown progress, 0..1.</summary>
        public float Progress { get; private set; }

        /// <summary>Sets the progress; an animated change ends at once here.</summary>
        public void SetProgress(float progress, bool animated)
        {
            Progress = System.Math.Max(0f, System.Math.Min(1f, progress));
        }

        /// <summary>Stops a running animation (none runs here).</summary>
        public void Cancel()
        {
        }
    }
}
