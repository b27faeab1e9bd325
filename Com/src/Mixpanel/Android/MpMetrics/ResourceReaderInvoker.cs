/*
 * Gives the abstract ResourceReader a concrete managed type, registered to the same Java class,
 * whose SystemClass calls the Java object's getSystemClass.
 */
using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']"
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/ResourceReader", DoNotGenerateAcw=true)]
	internal partial class ResourceReaderInvoker : ResourceReader {

		/// <summary>
		/// Wraps a Java handle under the ownership rule given by transfer.
		/// </summary>
		public ResourceReaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Makes GetType() equal the threshold, so the inherited Initialize takes the virtual call
		/// path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ResourceReaderInvoker); }
		}

		static IntPtr id_getSystemClass;
		protected override unsafe global::Java.Lang.Class SystemClass {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='getSystemClass' and count(parameter)=0]"
			[Register ("getSystemClass", "()Ljava/lang/Class;", "GetGetSystemClassHandler")]
			get {
				// Resolved once against ResourceReader's class_ref.
				if (id_getSystemClass == IntPtr.Zero)
					id_getSystemClass = JNIEnv.GetMethodID (class_ref, "getSystemClass", "()Ljava/lang/Class;");
				try {
					// Always a virtual call; the returned local reference is handed to the Class
					// wrapper.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_getSystemClass), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getLocalClassName_Landroid_content_Context_;
	}
}
