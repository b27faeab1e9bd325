// Stand-in for Android.Views.View: a view keeps its state (id, visibility, enabled, alpha, tag,
// layout parameters, background...); there is no drawing. The phone host raises its events
// (PerformClick) and lays the tree out once it is shown (attach, size, layout change).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>A rectangle of the screen that shows something and takes taps.</summary>
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler Click;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        public Context Context { get; private set; }

        public int Id { get; set; } = NoId;

        /// <summary>Stand-in only: the name of the layout's @+id for this view, for the phone's screen print.</summary>
        public string IdName { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Rotation { get; set; }

        public int ScrollX { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Drawable Background { get; set; }

        public Color DrawingCacheBackgroundColor { get; set; }

        public Animations.Animation Animation { get; set; }

        public IViewParent Parent { get; internal set; }

        public int Left { get; private set; }

        /// <summary>True once the view is in a shown activity's tree.</summary>
        public bool IsAttachedToWindow { get; private set; }

        public IBinder WindowToken
        {
            get { return IsAttachedToWindow ? WindowTokenValue : null; }
        }

        /// <summary>
        /// The width: the layout's fixed size when it has one, else the parent's width (the screen's
        /// for a tree's root). There is no measuring here.
        /// </summary>
        public int Width
        {
            get { return Measure(LayoutParameters == null ? -1 : LayoutParameters.Width, true); }
        }

        /// <summary>The height, found as Width is.</summary>
        public int Height
        {
            get { return Measure(LayoutParameters == null ? -1 : LayoutParameters.Height, false); }
        }

        int Measure(int size, bool horizontal)
        {
            if (size > 0)
            {
                return size;
            }
            View parent = Parent as View;
            if (parent != null)
            {
                return horizontal ? parent.Width : parent.Height;
            }
            Android.Util.DisplayMetrics metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            return horizontal ? metrics.WidthPixels : metrics.HeightPixels;
        }

        /// <summary>True when this view and all its parents are visible.</summary>
        public bool IsShown
        {
            get
            {
                View view = this;
                while (view != null)
                {
                    if (view.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                    view = view.Parent as View;
                }
                return true;
            }
        }

        /// <summary>True when Click has handlers.</summary>
        public bool HasOnClickListeners
        {
            get { return Click != null; }
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>Calls the Click handlers; true when there were any.</summary>
        public virtual bool PerformClick()
        {
            EventHandler handler = Click;
            if (handler == null)
            {
                return false;
            }
            handler(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Starts an animation; it ends at once, when the UI queue next runs.</summary>
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            animation.Reset();
            animation.Start();
            UiQueue.Post(() => animation.RunToEnd(this));
        }

        public void ClearAnimation()
        {
            if (Animation != null)
            {
                Animation.Cancel();
            }
            Animation = null;
        }

        public void Invalidate()
        {
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
            BackgroundResource = 0;
        }

        public void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        public void SetBackgroundResource(int resid)
        {
            Background = resid == 0 ? null : new Drawable();
            BackgroundResource = resid;
        }

        /// <summary>Stand-in only: the resource id given to SetBackgroundResource, 0 after SetBackgroundColor.</summary>
        public int BackgroundResource { get; private set; }

        /// <summary>Does nothing: there is no drawing here.</summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        /// <summary>
        /// Stand-in for Android's first layout pass over a shown tree: each view is attached
        /// (ViewAttachedToWindow), given its size (OnSizeChanged) and laid out (LayoutChange).
        /// </summary>
        internal virtual void DispatchAttached()
        {
            if (IsAttachedToWindow)
            {
                return;
            }
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            EventHandler<ViewAttachedToWindowEventArgs> attached = ViewAttachedToWindow;
            if (attached != null)
            {
                attached(this, new ViewAttachedToWindowEventArgs(this));
            }
            int w = Width;
            int h = Height;
            OnSizeChanged(w, h, 0, 0);
            DispatchLayout(w, h);
            EventHandler<LayoutChangeEventArgs> layoutChange = LayoutChange;
            if (layoutChange != null)
            {
                layoutChange(this, new LayoutChangeEventArgs(this, Left, 0, Left + w, h, 0, 0, 0, 0));
            }
        }

        internal virtual void DispatchLayout(int w, int h)
        {
        }

        internal static readonly IBinder WindowTokenValue = new WindowTokenBinder();

        sealed class WindowTokenBinder : Java.Lang.Object, IBinder
        {
        }

        /// <summary>Arguments of LayoutChange.</summary>
        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                V = v;
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
                OldLeft = oldLeft;
                OldTop = oldTop;
                OldRight = oldRight;
                OldBottom = oldBottom;
            }

            public View V { get; private set; }

            public int Left { get; private set; }

            public int Top { get; private set; }

            public int Right { get; private set; }

            public int Bottom { get; private set; }

            public int OldLeft { get; private set; }

            public int OldTop { get; private set; }

            public int OldRight { get; private set; }

            public int OldBottom { get; private set; }
        }

        /// <summary>Arguments of ViewAttachedToWindow.</summary>
        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView)
            {
                AttachedView = attachedView;
            }

            public View AttachedView { get; private set; }
        }
    }
}
