// Stand-in for Android.Widget.HorizontalScrollView: keeps its scroll position (View.ScrollX).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    /// <summary>A frame whose content scrolls sideways.</summary>
    public class HorizontalScrollView : FrameLayout
    {
        /// <summary>
        /// Any number of children is accepted here, while Android throws on a second direct child.
        /// </summary>
        public HorizontalScrollView(Context context)
            : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
