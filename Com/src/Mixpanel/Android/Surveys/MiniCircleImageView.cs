/*
 * Binds a Java image view class to a managed ImageView subclass. Its constructors only forward to
 * ImageView, and its static class reference feeds the threshold overrides, which name this Java
 * class and this managed type to the binding runtime.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Mixpanel.Android.Surveys {
    [Register ("com/mixpanel/android/surveys/MiniCircleImageView", DoNotGenerateAcw = true)]
    public class MiniCircleImageView : ImageView {
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;

        /// <summary>
        /// Wraps an existing Java object's handle rather than creating a new view; used when a Java
        /// instance reaches managed code.
        /// </summary>
        protected MiniCircleImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        public MiniCircleImageView (Context p0) : base (p0, null)
        {
        }

        public MiniCircleImageView (Context p0, IAttributeSet p1) : base (p0, p1)
        {
        }

        public MiniCircleImageView (Context p0, IAttributeSet p1, int p2) : base (p0, p1, p2)
        {
        }

        /// <summary>
        /// The first read fills java_class_handle through FindClass; later reads reuse that handle.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/mixpanel/android/surveys/MiniCircleImageView", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }

        /// <summary>
        /// Paired with ThresholdClass, so the binding layer can tell this wrapper type from
        /// subclasses derived from it.
        /// </summary>
        protected override Type ThresholdType {
            get {
                return typeof (MiniCircleImageView);
            }
        }
    }
}
