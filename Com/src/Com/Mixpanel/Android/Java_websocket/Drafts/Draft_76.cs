/*
 * Wraps a Java draft class that extends Draft_75 and exposes its static createChallenge method. It
 * keeps its own class_ref and overrides ThresholdClass and ThresholdType. As a result, the
 * inherited Draft_75 method wrappers make ordinary virtual calls for Draft_76 objects and target
 * Draft_76's Java code for its managed subclasses. The constructor follows the same three-way path
 * as Draft_75: keep an attached handle, create a managed subclass's own Java type, or run
 * Draft_76's constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_76']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft_76", DoNotGenerateAcw=true)]
	public class Draft_76 : global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 {
		/// <summary>
		/// A separate class handle cache, so class_ref here resolves Draft_76 rather than Draft_75.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft_76", ref java_class_handle);
			}
		}

		/// <summary>
		/// Overriding both threshold members moves the dispatch check in the inherited wrappers to
		/// this class level.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Draft_76); }
		}

		protected Draft_76 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor ID of Draft_76's own ()V constructor; Draft_75's id_ctor is a different
		/// static and is not reused.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_76']/constructor[@name='Draft_76' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public Draft_76 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Managed subclasses of Draft_76 are created from their own Java type, as in
				// Draft_75.
				if (GetType () != typeof (Draft_76)) {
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

		static IntPtr id_createChallenge_Ljava_lang_String_Ljava_lang_String_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_76']/method[@name='createChallenge' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[Register ("createChallenge", "(Ljava/lang/String;Ljava/lang/String;[B)[B", "")]
		public unsafe static byte[] CreateChallenge (string key1, string key2, 
			sbyte[] key3)
		{
			// A static method needs no virtual or non-virtual choice, so the ID comes from
			// GetStaticMethodID and the call is made on class_ref.
			if (id_createChallenge_Ljava_lang_String_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_createChallenge_Ljava_lang_String_Ljava_lang_String_arrayB = JNIEnv.GetStaticMethodID (class_ref, "createChallenge", "(Ljava/lang/String;Ljava/lang/String;[B)[B");
			IntPtr native_key1 = JNIEnv.NewString (key1);
			IntPtr native_key2 = JNIEnv.NewString (key2);
			// NewArray creates a Java byte[] holding key3's values. Together with the two strings,
			// that makes three local references, which the finally block deletes even when the
			// call throws.
			IntPtr native_key3 = JNIEnv.NewArray (key3);
			try {
				// The three arguments go into a stack-allocated JValue array, in the order of the
				// Java signature: String, String, byte[].
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_key1);
				__args [1] = new JValue (native_key2);
				__args [2] = new JValue (native_key3);
				// The Java byte[] result is copied out as a managed byte array, with Java's signed
				// bytes put into the unsigned byte type; GetArray takes ownership of the returned
				// local reference and deletes it.
				byte[] __ret = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_createChallenge_Ljava_lang_String_Ljava_lang_String_arrayB, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_key1);
				JNIEnv.DeleteLocalRef (native_key2);
				JNIEnv.DeleteLocalRef (native_key3);
			}
		}
	}
}
