/*
 * Wraps a Java object of the FrameBuilder interface named in the Register attribute so managed
 * code can use it as an IFrameBuilder. The constructor checks the handle's Java type and keeps a
 * global reference to the object's concrete class, which Dispose later frees. The getters for fin,
 * opcode, payload and mask state look up their JNI method IDs against that class on first use,
 * cache them per instance, and then call Java on the handle. The static n_ callbacks for the
 * setters, Append and the getters go the other way: Java reaches them through delegates built once
 * by the Get…Handler methods, and each one finds the managed IFrameBuilder behind the Java 'this'
 * and forwards the call with converted arguments.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing {

	[global::Android.Runtime.RegisterAttribute ("com/mixpanel/android/java_websocket/framing/FrameBuilder", DoNotGenerateAcw=true)]
	internal partial class IFrameBuilderInvoker :
		global::Java.Lang.Object, global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder {

		/// <summary>
		/// Global reference to the wrapped object's concrete class; method IDs are resolved against
		/// it, so it has to stay valid until Dispose sets it back to zero.
		/// </summary>
		global::System.IntPtr class_ref;

		/// <summary>
		/// Returns a managed IFrameBuilder for the handle through Java.Lang.Object.GetObject, with
		/// transfer deciding who owns the incoming JNI reference.
		/// </summary>
		public static new global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (handle, transfer);
		}

		/// <summary>
		/// Evaluated before the base constructor receives the handle, so an object that is not a
		/// FrameBuilder raises InvalidCastException with its actual Java class name and no wrapper
		/// is built.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.mixpanel.android.java_websocket.framing.FrameBuilder"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Guarding on zero and clearing afterwards means a second Dispose does not delete the
			// same global reference twice; the base class then disposes the object handle.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFrameBuilderInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (
				Validate (handle), transfer)
		{
			// The local class reference from GetObjectClass would be invalid once the current JNI
			// frame returns, so a global copy is kept and the local one deleted right away.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (base.Handle);
			this.class_ref   = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFrameBuilderInvoker); }
		}

		/// <summary>
		/// Static delegate for the fin setter callback, shared by all instances and created on the
		/// first request in GetSetFin_ZHandler.
		/// </summary>
		static Delegate cb_setFin_Z;
#pragma warning disable 0169
		static Delegate GetSetFin_ZHandler ()
		{
			if (cb_setFin_Z == null)
				cb_setFin_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetFin_Z);
			return cb_setFin_Z;
		}

		static void n_SetFin_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// The Java boolean arrives already marshaled as a managed bool, so only the 'this'
			// reference needs mapping; DoNotTransfer leaves it owned by the Java caller.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetFin (p0);
		}
#pragma warning restore 0169

		IntPtr id_setFin_Z;

		static Delegate cb_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for the opcode setter callback once and returns the cached one on
		/// every later request.
		/// </summary>
		static Delegate GetSetOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Handler ()
		{
			if (cb_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_ == null)
				cb_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_);
			return cb_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_;
		}

		static void n_SetOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The opcode argument is a Java object, so it is wrapped with DoNotTransfer: the
			// managed wrapper reads it but the Java caller keeps ownership of the reference.
			global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOptcode (p0);
		}
#pragma warning restore 0169

		IntPtr id_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_;

		static Delegate cb_setPayload_Ljava_nio_ByteBuffer_;
#pragma warning disable 0169
		/// <summary>
		/// Creates, at most once, the delegate through which Java reaches the managed payload
		/// setter.
		/// </summary>
		static Delegate GetSetPayload_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_setPayload_Ljava_nio_ByteBuffer_ == null)
				cb_setPayload_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPayload_Ljava_nio_ByteBuffer_);
			return cb_setPayload_Ljava_nio_ByteBuffer_;
		}

		static void n_SetPayload_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The ByteBuffer wrapper shares the caller's reference rather than taking it over, so
			// the managed SetPayload sees the same Java buffer the caller passed in.
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetPayload (p0);
		}
#pragma warning restore 0169

		IntPtr id_setPayload_Ljava_nio_ByteBuffer_;

		static Delegate cb_setTransferemasked_Z;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for the mask-flag setter callback, like the other
		/// handler getters.
		/// </summary>
		static Delegate GetSetTransferemasked_ZHandler ()
		{
			if (cb_setTransferemasked_Z == null)
				cb_setTransferemasked_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetTransferemasked_Z);
			return cb_setTransferemasked_Z;
		}

		static void n_SetTransferemasked_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards the boolean unchanged to the managed SetTransferemasked on the object
			// behind the Java 'this'.
			__this.SetTransferemasked (p0);
		}
#pragma warning restore 0169

		IntPtr id_setTransferemasked_Z;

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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns the managed IsFin value to Java; a bool result needs no JNI conversion.
			return __this.IsFin;
		}
#pragma warning restore 0169

		IntPtr id_isFin;
		public bool IsFin {
			get {
				// The isFin ID is looked up once per instance with the boolean signature "()Z" and
				// reused on later reads.
				if (id_isFin == IntPtr.Zero)
					id_isFin = JNIEnv.GetMethodID (class_ref, "isFin", "()Z");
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a local reference to the opcode object returned by the
			// managed property.
			return JNIEnv.ToLocalJniHandle (__this.Opcode);
		}
#pragma warning restore 0169

		IntPtr id_getOpcode;
		public global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Opcode {
			get {
				if (id_getOpcode == IntPtr.Zero)
					id_getOpcode = JNIEnv.GetMethodID (class_ref, "getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				// TransferLocalRef hands the local reference returned by getOpcode to the
				// FramedataOpcode wrapper, which releases it.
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Converts the managed ByteBuffer back into a local JNI reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.PayloadData);
		}
#pragma warning restore 0169

		IntPtr id_getPayloadData;
		public global::Java.Nio.ByteBuffer PayloadData {
			get {
				if (id_getPayloadData == IntPtr.Zero)
					id_getPayloadData = JNIEnv.GetMethodID (class_ref, "getPayloadData", "()Ljava/nio/ByteBuffer;");
				// The ByteBuffer wrapper takes ownership of the local reference returned by
				// getPayloadData.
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Passes the managed mask flag back to Java as a plain boolean.
			return __this.TransfereMasked;
		}
#pragma warning restore 0169

		IntPtr id_getTransfereMasked;
		public bool TransfereMasked {
			get {
				if (id_getTransfereMasked == IntPtr.Zero)
					id_getTransfereMasked = JNIEnv.GetMethodID (class_ref, "getTransfereMasked", "()Z");
				// Resolves getTransfereMasked against class_ref on the first read only; later
				// reads reuse the cached ID.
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The frame argument is wrapped as an IFramedata without taking ownership, and Append
			// then runs on the managed builder behind the Java 'this'.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Append (p0);
		}
#pragma warning restore 0169

		IntPtr id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_;

		/// <summary>
		/// Looked up once by FindClass when the type is first initialized; Validate checks every
		/// incoming handle against this interface class, while method calls use the per-object
		/// class_ref.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/mixpanel/android/java_websocket/framing/FrameBuilder");
	}
}
