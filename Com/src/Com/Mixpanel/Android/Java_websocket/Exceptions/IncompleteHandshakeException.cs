/*
 * Wraps a Java runtime exception type from the WebSocket library so managed code can create it and
 * read its preferred size. Its constructor and PreferedSize getter follow the same pattern as the
 * Draft wrappers: they resolve the Java class and IDs lazily, then call into Java, choosing a
 * non-virtual call when a managed subclass is involved. Java calls to getPreferedSize on a managed
 * subclass come back through n_GetPreferedSize.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Java_websocket.Exceptions {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.exceptions']/class[@name='IncompleteHandshakeException']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/exceptions/IncompleteHandshakeException", DoNotGenerateAcw=true)]
	public class IncompleteHandshakeException : global::Java.Lang.RuntimeException {
		/// <summary>
		/// Class handle cache for the exception's Java class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/exceptions/IncompleteHandshakeException", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType decide which dispatch route PreferedSize takes.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IncompleteHandshakeException); }
		}

		/// <summary>
		/// Wraps an existing Java exception object; transfer says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected IncompleteHandshakeException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_I;

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.exceptions']/class[@name='IncompleteHandshakeException']/constructor[@name='IncompleteHandshakeException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public IncompleteHandshakeException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Managed subclasses get their own Java type, so their overrides of PreferedSize
				// can be reached from Java.
				if (GetType () != typeof (IncompleteHandshakeException)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for getPreferedSize callbacks.
		/// </summary>
		static Delegate cb_getPreferedSize;
#pragma warning disable 0169
		static Delegate GetGetPreferedSizeHandler ()
		{
			if (cb_getPreferedSize == null)
				cb_getPreferedSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPreferedSize);
			return cb_getPreferedSize;
		}

		static int n_GetPreferedSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Exceptions.IncompleteHandshakeException __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Exceptions.IncompleteHandshakeException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// An int is a JNI primitive, so the value goes back to Java directly with no handle
			// conversion.
			return __this.PreferedSize;
		}
#pragma warning restore 0169

		static IntPtr id_getPreferedSize;
		public virtual unsafe int PreferedSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.exceptions']/class[@name='IncompleteHandshakeException']/method[@name='getPreferedSize' and count(parameter)=0]"
			[Register ("getPreferedSize", "()I", "GetGetPreferedSizeHandler")]
			get {
				if (id_getPreferedSize == IntPtr.Zero)
					id_getPreferedSize = JNIEnv.GetMethodID (class_ref, "getPreferedSize", "()I");
				try {

					// The exact type gets a virtual call. Managed subclasses get a non-virtual
					// call on ThresholdClass, so an override that reads base.PreferedSize does not
					// loop back into itself.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getPreferedSize);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPreferedSize", "()I"));
				} finally {
				}
			}
		}
	}
}
