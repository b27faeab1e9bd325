// Stand-in for Android.Views.ViewGroup: a view holding child views, in order.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>A view that holds other views.</summary>
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public bool ClipToPadding { get; private set; } = true;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                // Android throws Java.Lang.IllegalStateException for a child that already has a
                // parent, while this stub throws InvalidOperationException.
                throw new InvalidOperationException("The specified child already has a parent.");
            }
            // An index past the end appends the child in this stub, while Android throws
            // IndexOutOfBoundsException; a negative index appends in both.
            if (index < 0 || index > children.Count)
            {
                index = children.Count;
            }
            if (child.LayoutParameters == null)
            {
                // Defaults come from CreateLayoutParams, so a child added without layout
                // parameters gets wrap-content MarginLayoutParams unless a subclass overrides it,
                // unlike Android's plain ViewGroup, which gives plain wrap-content LayoutParams.
                child.LayoutParameters = CreateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            }
            children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow)
            {
                child.DispatchAttached();
            }
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, -1);
        }

        public void AddView(View child, int index, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, index);
        }

        public void RemoveView(View view)
        {
            // Removing children in this stub only clears their Parent, while Android also sends
            // the detached-from-window calls to children that were attached.
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveViewAt(int index)
        {
            RemoveView(children[index]);
        }

        public void RemoveAllViews()
        {
            foreach (View child in children)
            {
                child.Parent = null;
            }
            children.Clear();
        }

        public void SetClipToPadding(bool clipToPadding)
        {
            ClipToPadding = clipToPadding;
        }

        public override View FindViewById(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (View child in children)
            {
                View found = child.FindViewById(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Layout parameters of the kind this group gives its children (Android's generateLayoutParams).</summary>
        internal virtual LayoutParams CreateLayoutParams(int width, int height)
        {
            return new MarginLayoutParams(width, height);
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        internal override void DispatchAttached()
        {
            if (IsAttachedToWindow)
            {
                return;
            }
            base.DispatchAttached();
            foreach (View child in children.ToArray())
            {
                child.DispatchAttached();
            }
        }

        internal override void DispatchLayout(int w, int h)
        {
            OnLayout(true, Left, 0, Left + w, h);
        }

        /// <summary>A child's requested size: a number of pixels, MatchParent or WrapContent.</summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
                : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>Layout parameters with margins.</summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source)
                : base(source)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public int MarginStart { get; set; }

            public int MarginEnd { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
