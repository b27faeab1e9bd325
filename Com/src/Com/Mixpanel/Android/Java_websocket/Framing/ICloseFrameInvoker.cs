/*
 * Wraps a Java object of the CloseFrame interface named in the Register attribute so managed code
 * can use it as an ICloseFrame. The constructor checks the handle's Java type and then keeps a
 * global reference to the object's concrete class. Each property getter uses that class reference
 * to look up its JNI method ID on first use, caches the ID in a per-instance field, and then calls
 * the Java method on the handle. Dispose releases the class reference. The static n_ methods carry
 * calls the other way: Java reaches them through delegates that the Get…Handler methods create
 * once, and each finds the managed ICloseFrame behind the Java 'this' and turns its result back
 * into a JNI value.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing {

	[global::Android.Runtime.RegisterAttribute ("com/mixpanel/android/java_websocket/framing/CloseFrame", DoNotGenerateAcw=true)]
	internal partial class ICloseFrameInvoker :
		global::Java.Lang.Object, global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame {

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class rather than the interface,
		/// so method IDs resolve against the real implementation; it is zero once Dispose has run.
		/// </summary>
		global::System.IntPtr class_ref;

		/// <summary>
		/// Returns a managed wrapper for the handle by way of Java.Lang.Object.GetObject; transfer
		/// says whether the caller's JNI reference passes to the wrapper or stays with the caller.
		/// </summary>
		public static new global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle of the wrong Java type throws
		/// InvalidCastException, naming both classes, before the base class takes the handle.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.mixpanel.android.java_websocket.framing.CloseFrame"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Resetting class_ref to zero makes a repeated Dispose skip DeleteGlobalRef, so the
			// global reference is freed at most once; the base dispose then releases the object
			// handle itself.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ICloseFrameInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (
				Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame,
			// so it is promoted to a global reference for use in later calls, and the local one is
			// deleted to free its slot.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (base.Handle);
			this.class_ref   = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ICloseFrameInvoker); }
		}

		/// <summary>
		/// Delegate shared by all instances and built lazily by GetGetCloseCodeHandler, so
		/// JNINativeWrapper.CreateDelegate runs at most once per process rather than per object.
		/// </summary>
		static Delegate cb_getCloseCode;
#pragma warning disable 0169
		static Delegate GetGetCloseCodeHandler ()
		{
			if (cb_getCloseCode == null)
				cb_getCloseCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCloseCode);
			return cb_getCloseCode;
		}

		static int n_GetCloseCode (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the Java caller owns the 'this' reference and the wrapper must
			// not delete it; the int result needs no conversion before going back to Java.
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.CloseCode;
		}
#pragma warning restore 0169

		IntPtr id_getCloseCode;
		public int CloseCode {
			get {
				// The ID is looked up on the first read only and reused afterwards; "()I" is the
				// JNI signature for no arguments returning int, and class_ref must still be live,
				// so this must not run after Dispose.
				if (id_getCloseCode == IntPtr.Zero)
					id_getCloseCode = JNIEnv.GetMethodID (class_ref, "getCloseCode", "()I");
				return JNIEnv.CallIntMethod (base.Handle, id_getCloseCode);
			}
		}

		static Delegate cb_getMessage;
#pragma warning disable 0169
		static Delegate GetGetMessageHandler ()
		{
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
			return cb_getMessage;
		}

		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// NewString copies the managed string into a new Java string and returns its handle to
			// the Java caller.
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		IntPtr id_getMessage;
		public string Message {
			get {
				if (id_getMessage == IntPtr.Zero)
					id_getMessage = JNIEnv.GetMethodID (class_ref, "getMessage", "()Ljava/lang/String;");
				// CallObjectMethod returns a local reference; TransferLocalRef lets GetString
				// release it after copying the characters into a managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (base.Handle, id_getMessage), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isFin;
#pragma warning disable 0169
		static Delegate GetIsFinHandler ()
		{
			if (cb_isFin == null)
				cb_isFin = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFin);
			return cb_isFin;
		}

		static bool n_IsFin (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.IsFin;
		}
#pragma warning restore 0169

		IntPtr id_isFin;
		public bool IsFin {
			get {
				if (id_isFin == IntPtr.Zero)
					id_isFin = JNIEnv.GetMethodID (class_ref, "isFin", "()Z");
				// "()Z" is the JNI signature for a boolean getter, and CallBooleanMethod maps the
				// Java boolean straight to a managed bool.
				return JNIEnv.CallBooleanMethod (base.Handle, id_isFin);
			}
		}

		static Delegate cb_getOpcode;
#pragma warning disable 0169
		static Delegate GetGetOpcodeHandler ()
		{
			if (cb_getOpcode == null)
				cb_getOpcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOpcode);
			return cb_getOpcode;
		}

		static IntPtr n_GetOpcode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed opcode wrapper into a local JNI reference that
			// Java can receive as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Opcode);
		}
#pragma warning restore 0169

		IntPtr id_getOpcode;
		public global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Opcode {
			get {
				if (id_getOpcode == IntPtr.Zero)
					id_getOpcode = JNIEnv.GetMethodID (class_ref, "getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				// The returned local reference is handed to the managed wrapper, which then owns
				// and releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (JNIEnv.CallObjectMethod (base.Handle, id_getOpcode), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPayloadData;
#pragma warning disable 0169
		static Delegate GetGetPayloadDataHandler ()
		{
			if (cb_getPayloadData == null)
				cb_getPayloadData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPayloadData);
			return cb_getPayloadData;
		}

		static IntPtr n_GetPayloadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PayloadData);
		}
#pragma warning restore 0169

		IntPtr id_getPayloadData;
		public global::Java.Nio.ByteBuffer PayloadData {
			get {
				if (id_getPayloadData == IntPtr.Zero)
					id_getPayloadData = JNIEnv.GetMethodID (class_ref, "getPayloadData", "()Ljava/nio/ByteBuffer;");
				// Same ownership rule as the opcode getter: the ByteBuffer wrapper takes over the
				// local reference returned by getPayloadData.
				return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (JNIEnv.CallObjectMethod (base.Handle, id_getPayloadData), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTransfereMasked;
#pragma warning disable 0169
		static Delegate GetGetTransfereMaskedHandler ()
		{
			if (cb_getTransfereMasked == null)
				cb_getTransfereMasked = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetTransfereMasked);
			return cb_getTransfereMasked;
		}

		static bool n_GetTransfereMasked (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.TransfereMasked;
		}
#pragma warning restore 0169

		IntPtr id_getTransfereMasked;
		public bool TransfereMasked {
			get {
				if (id_getTransfereMasked == IntPtr.Zero)
					id_getTransfereMasked = JNIEnv.GetMethodID (class_ref, "getTransfereMasked", "()Z");
				return JNIEnv.CallBooleanMethod (base.Handle, id_getTransfereMasked);
			}
		}

		static Delegate cb_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
#pragma warning disable 0169
		static Delegate GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Append_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		static void n_Append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrame> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The argument is fetched with DoNotTransfer as well, since the Java caller keeps
			// ownership of both references for the duration of the call.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Append (p0);
		}
#pragma warning restore 0169

		IntPtr id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_;

		/// <summary>
		/// Resolved once by FindClass when the type is first initialized and shared by all
		/// instances; unlike class_ref it names the interface and serves only the instance check in
		/// Validate.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/mixpanel/android/java_websocket/framing/CloseFrame");
	}
}
