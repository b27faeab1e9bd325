/*
 * Gives the Drawables reader a managed getLocalClassName that passes a Context to the Java method
 * and returns the resulting name as a .NET string. The method id is cached after its first lookup.
 * The call goes non-virtual through ThresholdClass when the object is a managed subclass.
 */
using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	public abstract partial class ResourceReader {

		public partial class Drawables : global::Mixpanel.Android.MpMetrics.ResourceReader {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader.Drawables']/method[@name='getLocalClassName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[Register ("getLocalClassName", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetLocalClassName_Landroid_content_Context_Handler")]
			protected override string GetLocalClassName (global::Android.Content.Context p0)
			{
				// The lookup is lazy, and the id stays in the field for later calls.
				if (id_getLocalClassName_Landroid_content_Context_ == IntPtr.Zero)
					id_getLocalClassName_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getLocalClassName", "(Landroid/content/Context;)Ljava/lang/String;");
				try {
					// The exact type gets a virtual call. A subclass gets a non-virtual call, so
					// that Java's own version runs instead of re-entering the override. GetString
					// converts the Java string and releases its local reference.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLocalClassName_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocalClassName", "(Landroid/content/Context;)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
