// Stand-in for Android.Widget.FrameLayout: children stacked on each other.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Views stacked in one frame.</summary>
    public class FrameLayout : ViewGroup
    {
        /// <summary>
        /// Children added without layout parameters get wrap-content sizes here, while Android's
        /// FrameLayout gives them match-parent.
        /// </summary>
        public FrameLayout(Context context)
            : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
