// Stand-in for Android.Widget.ImageView: keeps the image it is given (bitmap, drawable or resource
// id) and its scale type.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>A view showing an image.</summary>
    public class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>The resource id given to SetImageResource, or 0.</summary>
        public int ImageResource { get; private set; }

        public ScaleType ImageScaleType { get; private set; } = ScaleType.FitCenter;

        public void SetImageBitmap(Bitmap bm)
        {
            Drawable = bm == null ? null : new BitmapDrawable(bm);
            ImageResource = 0;
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            ImageResource = 0;
        }

        public void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);
            ImageResource = resId;
        }

        public void SetScaleType(ScaleType scaleType)
        {
            // A null scale type is kept here, while Android throws NullPointerException.
            ImageScaleType = scaleType;
        }

        public void ClearColorFilter()
        {
            if (Drawable != null)
            {
                Drawable.ClearColorFilter();
            }
        }

        /// <summary>How the image fits the view.</summary>
        public sealed class ScaleType : Java.Lang.Object
        {
            /// <summary>
            /// Only three of Android's eight scale types exist in this stub.
            /// </summary>
            public static readonly ScaleType CenterCrop = new ScaleType();
            public static readonly ScaleType FitCenter = new ScaleType();
            public static readonly ScaleType FitStart = new ScaleType();

            ScaleType()
            {
            }
        }
    }
}
