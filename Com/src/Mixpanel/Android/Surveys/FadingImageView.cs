/*
 * Presents a Java image view class to C# as an ImageView subclass, registered under its JNI name.
 * Construction goes straight to the base ImageView constructors. The class lookup is cached in a
 * static handle, which ThresholdClass returns together with ThresholdType.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;

namespace Mixpanel.Android.Surveys {
    [Register ("com/mixpanel/android/surveys/FadingImageView", DoNotGenerateAcw = true)]
    public class FadingImageView : ImageView {
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;

        protected FadingImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Passes a null attribute set, so the view is built as if it had no XML attributes.
        /// </summary>
        public FadingImageView (Context p0) : base (p0, null)
        {
        }

        public FadingImageView (Context p0, IAttributeSet p1) : base (p0, p1)
        {
        }

        public FadingImageView (Context p0, IAttributeSet p1, int p2) : base (p0, p1, p2)
        {
        }

        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/mixpanel/android/surveys/FadingImageView", ref java_class_handle);
            }
        }

        /// <summary>
        /// Gives the binding layer this Java class, so calls on this instance are resolved against
        /// it and not against ImageView.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }

        protected override Type ThresholdType {
            get {
                return typeof (FadingImageView);
            }
        }
    }
}
