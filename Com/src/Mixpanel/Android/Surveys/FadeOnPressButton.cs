/*
 * Wraps a Java button class, found by its JNI name, as a C# Button subclass. Each public
 * constructor passes its arguments to the matching base Button constructor. The class handle and
 * the two threshold overrides tell the binding layer which Java class and managed type this
 * wrapper represents.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mixpanel.Android.Surveys {
    [Register ("com/mixpanel/android/surveys/FadeOnPressButton", DoNotGenerateAcw = true)]
    public class FadeOnPressButton : Button {
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;

        /// <summary>
        /// The runtime calls this to wrap a Java object that already exists; transfer says who owns
        /// the JNI reference.
        /// </summary>
        protected FadeOnPressButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        public FadeOnPressButton (Context p0) : base (p0, null)
        {
        }

        public FadeOnPressButton (Context p0, IAttributeSet p1) : base (p0, p1)
        {
        }

        public FadeOnPressButton (Context p0, IAttributeSet p1, int p2) : base (p0, p1, p2)
        {
        }

        /// <summary>
        /// FindClass resolves the class once into java_class_handle and returns that cached handle
        /// on later reads.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/mixpanel/android/surveys/FadeOnPressButton", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }

        protected override Type ThresholdType {
            get {
                return typeof (FadeOnPressButton);
            }
        }
    }
}
