// Stand-in for Android.Views.Animations.AlphaAnimation: fades a view; it ends at once, like every
// animation here.
namespace Android.Views.Animations
{
    /// <summary>Fades a view from one alpha to another.</summary>
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
            FromAlpha = fromAlpha;
            ToAlpha = toAlpha;
        }

        public float FromAlpha { get; private set; }

        public float ToAlpha { get; private set; }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            t.Alpha = FromAlpha + (ToAlpha - FromAlpha) * interpolatedTime;
        }
    }
}
