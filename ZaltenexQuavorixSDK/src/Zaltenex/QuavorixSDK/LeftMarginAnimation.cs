/*
 * Animates a view's left margin each frame, moving it from the margin the view had when the
 * animation was built to a target.
 */
using Android.Views;
using Android.Views.Animations;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Slides a view by moving its left margin from where it is to the given one.</summary>
    public class LeftMarginAnimation : Animation
    {
        readonly View view;
        readonly int fromMargin;
        readonly int toMargin;

        public LeftMarginAnimation(View view, int toMargin)
        {
            this.view = view;
            this.toMargin = toMargin;
            // This is read once, in the constructor, so the animation starts from the margin at
            // build time.
            fromMargin = ((ViewGroup.MarginLayoutParams)view.LayoutParameters).LeftMargin;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)view.LayoutParameters;
            // For example, going from 0 to 200 at an interpolated time of 0.25 gives 50.
            layoutParams.LeftMargin = (int)(fromMargin + (toMargin - fromMargin) * interpolatedTime);
            view.LayoutParameters = layoutParams;
        }
    }
}
