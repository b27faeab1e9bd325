/*
 * Lets .NET code call Draft methods on a Java object it holds only as a raw handle. The
 * constructor adopts that handle. CopyInstance, GetCloseHandshakeType and Reset each forward to
 * the Java method of the same name through a JNI virtual call, so Java's own dispatch picks the
 * concrete implementation. Each method ID is looked up once against Draft's class reference and
 * cached in a static field.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft", DoNotGenerateAcw=true)]
	internal partial class DraftInvoker : global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft {
		static IntPtr id_copyInstance;
		static IntPtr id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		static IntPtr id_createFrames_Ljava_lang_String_Z;
		static IntPtr id_createFrames_Ljava_nio_ByteBuffer_Z;
		static IntPtr id_getCloseHandshakeType;
		static IntPtr id_reset;
		static IntPtr id_translateFrame_Ljava_nio_ByteBuffer_;

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object; transfer tells the
		/// base whether this wrapper takes over that reference.
		/// </summary>
		public DraftInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// None of the methods below compare GetType() with this value; each always makes a plain
		/// virtual JNI call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (DraftInvoker); }
		}

		[Register ("copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetCopyInstanceHandler")]
		public override global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft CopyInstance ()
		{
			// A zero ID means not yet looked up. It is resolved against Draft, and the virtual
			// call still reaches the object's concrete Java implementation.
			if (id_copyInstance == IntPtr.Zero)
				id_copyInstance = JNIEnv.GetMethodID (global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.class_ref, "copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;");
			try {
				// TransferLocalRef hands the returned local reference to GetObject, which wraps it
				// and releases the local reference; a null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (JNIEnv.CallObjectMethod  (Handle, id_copyInstance), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "GetGetCloseHandshakeTypeHandler")]
		public override global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType GetCloseHandshakeType ()
		{
			if (id_getCloseHandshakeType == IntPtr.Zero)
				id_getCloseHandshakeType = JNIEnv.GetMethodID (global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.class_ref, "getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
			try {
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (JNIEnv.CallObjectMethod  (Handle, id_getCloseHandshakeType), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("reset", "()V", "GetResetHandler")]
		public override void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.class_ref, "reset", "()V");
			try {
				JNIEnv.CallVoidMethod  (Handle, id_reset);
			} finally {
			}
		}
	}
}
