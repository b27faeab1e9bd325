// Stand-in for Android.Widget.AbsListView: a scrolling list of an adapter's rows.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Base of ListView and GridView.</summary>
    public abstract class AbsListView : AdapterView
    {
        public AbsListView(Context context)
            : base(context)
        {
        }

        public AbsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public float Friction { get; private set; }

        public void SetFriction(float friction)
        {
            Friction = friction;
        }

        /// <summary>Makes the list ask its adapter for the rows again when next shown.</summary>
        public void InvalidateViews()
        {
            MarkRowsStale();
        }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height)
        {
            return new LayoutParams(width, height);
        }

        /// <summary>A row's size in a list.</summary>
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }
}
