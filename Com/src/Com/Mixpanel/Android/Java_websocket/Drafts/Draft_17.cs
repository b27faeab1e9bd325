/*
 * Binds the Java class Draft_17, a subclass of Draft_10, adding only construction and its own
 * class identity; every Draft operation comes from Draft_10's wrappers. Because ThresholdType and
 * ThresholdClass are overridden here, a Draft_17 instance passes Draft_10's GetType() ==
 * ThresholdType test and takes the virtual Java call. A .NET subclass of Draft_17 instead calls
 * non-virtually on Draft_17's Java class.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_17']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft_17", DoNotGenerateAcw=true)]
	public class Draft_17 : global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 {
		/// <summary>
		/// The new modifier hides Draft_10's cache, so Draft_17 keeps its own class reference
		/// instead of overwriting Draft_10's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		static IntPtr id_ctor;

		protected Draft_17 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_17']/constructor[@name='Draft_17' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public Draft_17 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call with IntPtr.Zero creates no Java object, leaving creation to this
			// body; a peer that is already attached is kept as is.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (Draft_17)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V", Array.Empty<JValue> ()),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V", Array.Empty<JValue> ());
					return;
				}

				// For an exact Draft_17, this looks up Draft_17's own no-argument constructor,
				// cached separately from Draft_10's id_ctor.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor, Array.Empty<JValue> ()),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, Array.Empty<JValue> ());
			} finally {
			}
		}

		/// <summary>
		/// Resolves and caches Draft_17's Java class; Draft_10's methods still use Draft_10's
		/// class_ref for their ID lookups.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft_17", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Draft_17); }
		}
	}
}
