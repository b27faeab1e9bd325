// Stand-in for Android.Widget.Button: a push button; like Android's, it has a background drawable.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    /// <summary>A push button.</summary>
    public class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
            Background = new Android.Graphics.Drawables.Drawable();
        }

        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Background = new Android.Graphics.Drawables.Drawable();
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Background = new Android.Graphics.Drawables.Drawable();
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
