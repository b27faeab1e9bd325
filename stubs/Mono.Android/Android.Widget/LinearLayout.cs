// Stand-in for Android.Widget.LinearLayout: children in a row or a column (no measuring here).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>A row or column of views.</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height)
        {
            return new LayoutParams(width, height);
        }

        /// <summary>A child's size, margins, gravity and weight in a LinearLayout.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight)
                : base(width, height)
            {
                Weight = weight;
            }

            /// <summary>
            /// Starts at 0 here; Android's LinearLayout.LayoutParams starts gravity at -1, for
            /// none.
            /// </summary>
            public GravityFlags Gravity { get; set; }

            public float Weight { get; set; }
        }
    }
}
