/*
 * Exposes a Java EditText subclass to managed code through JNI, binding the Java class by its name
 * and reporting it to the runtime as the threshold type for method dispatch. Instances come from
 * wrapping an existing Java object reference.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Mixpanel.Android.Surveys
{
    [global::Android.Runtime.RegisterAttribute("com/mixpanel/android/surveys/AlwaysSubmittableEditText", DoNotGenerateAcw = true)]
    public class AlwaysSubmittableEditText : global::Android.Widget.EditText
    {
        internal new static IntPtr java_class_handle;
        /// <summary>
        /// Finds the Java class by name, passing java_class_handle by ref so the handle is cached
        /// and reused on later reads.
        /// </summary>
        internal new static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/mixpanel/android/surveys/AlwaysSubmittableEditText", ref java_class_handle);
            }
        }

        /// <summary>
        /// Tells the binding runtime that this Java class marks the boundary between bound and
        /// overriding types.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return typeof(AlwaysSubmittableEditText); }
        }

        /// <summary>
        /// Wraps an existing Java object, and transfer states who owns the JNI reference
        /// afterwards.
        /// </summary>
        protected AlwaysSubmittableEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        static IntPtr id_ctor_Landroid_content_Context_;
    }
}
