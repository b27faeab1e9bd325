/*
 * Moves a view by animating its top margin from the value read at construction to a target,
 * reassigning the layout parameters on each step.
 */
using Android.Views;
using Android.Views.Animations;

namespace Zaltenex.QuavorixSDK
{
    /// <summary>Slides a view by moving its top margin from where it is to the given one.</summary>
    public class TopMarginAnimation : Animation
    {
        readonly View view;
        readonly int fromMargin;
        readonly int toMargin;

        public TopMarginAnimation(View view, int toMargin)
        {
            this.view = view;
            this.toMargin = toMargin;
            // The start margin is read once, here; the cast requires the view's layout parameters
            // to be margin parameters.
            fromMargin = ((ViewGroup.MarginLayoutParams)view.LayoutParameters).TopMargin;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)view.LayoutParameters;
            // From 100 to 0 at interpolated time 0.25, this gives 100 + (0 - 100) * 0.25 = 75.
            layoutParams.TopMargin = (int)(fromMargin + (toMargin - fromMargin) * interpolatedTime);
            view.LayoutParameters = layoutParams;
        }
    }
}
