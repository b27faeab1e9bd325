/*
 * Binds the Java Framedata interface, so managed code can read a frame's fin flag, opcode, payload
 * buffer and masking flag, and can append another frame to it. IFramedata is the managed contract.
 * IFramedataInvoker implements it for Java objects by calling through JNI. Its static n_ methods
 * are the entry points that the Register connector strings name, and Java uses them to call into
 * managed implementations. The invoker's constructor checks the handle against the Framedata
 * interface class, then keeps a global reference to the object's own runtime class. Every method
 * ID lookup uses that class reference, method IDs are cached per instance on first use, and
 * Dispose releases the reference.
 */
using System;
using System.Linq;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']"
	[Register ("com/mixpanel/android/java_websocket/framing/Framedata", "", "Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker")]
	public interface IFramedata : IJavaObject
	{

		bool IsFin {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='isFin' and count(parameter)=0]"
			// Java names boolean getters "isFin", not "getFin", so the registered name must keep
			// the "is" prefix or the JNI method lookup fails at runtime.
			[Register ("isFin", "()Z", "GetIsFinHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}


		FramedataOpcode Opcode {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getOpcode' and count(parameter)=0]"
			// The "$" in the signature marks Opcode as a nested Java type inside Framedata;
			// renaming the bound enum FramedataOpcode does not change this string.
			[Register ("getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;", "GetGetOpcodeHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}


		Java.Nio.ByteBuffer PayloadData {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getPayloadData' and count(parameter)=0]"
			// The ByteBuffer comes back as a wrapper over the Java object, so reads share the Java
			// buffer's position and limit.
			[Register ("getPayloadData", "()Ljava/nio/ByteBuffer;", "GetGetPayloadDataHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}


		bool TransfereMasked {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getTransfereMasked' and count(parameter)=0]"
			// The "Transfere" spelling must match the Java method exactly, since lookup is by this
			// registered name.
			[Register ("getTransfereMasked", "()Z", "GetGetTransfereMaskedHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='append' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
		void Append (Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0);

	}

	/// <summary>
	/// Wraps a Java object that implements Framedata, so the interface members can be called on it
	/// from managed code.
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/framing/Framedata", DoNotGenerateAcw=true)]
	internal class IFramedataInvoker : global::Java.Lang.Object, IFramedata {

		/// <summary>
		/// Global reference to the wrapped object's runtime class, not the interface. It belongs to
		/// this instance and is released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The interface class is looked up once, when the type is first initialized. Only Validate
		/// uses it, for its instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/mixpanel/android/java_websocket/framing/Framedata");

		/// <summary>
		/// Validate runs as the argument to the base constructor. A handle that is not a Framedata
		/// therefore throws before the base takes it over.
		/// </summary>
		public IFramedataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Method IDs are resolved against the concrete class of the object. The local class
			// reference is promoted to a global one and then freed, because a local reference
			// lapses when the current native frame returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFramedataInvoker); }
		}

		/// <summary>
		/// Converts a raw JNI handle to IFramedata through Java.Lang.Object.GetObject; transfer
		/// says whether the caller's reference is handed over.
		/// </summary>
		public static  global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// For example, a handle to a java.lang.String fails this check. The exception message
			// then names java.lang.String and
			// com.mixpanel.android.java_websocket.framing.Framedata.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.mixpanel.android.java_websocket.framing.Framedata"));
			return handle;
		}

		/// <summary>
		/// The global class reference is deleted and then zeroed, so a second Dispose call does not
		/// delete it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The delegate is built once and kept in a static field, so the marshaled callback stays
		/// reachable for as long as Java may call it.
		/// </summary>
		static Delegate cb_isFin;
#pragma warning disable 0169
		/// <summary>
		/// Named in the connector string of the isFin Register attribute. It supplies the native
		/// callback used when a managed class implements Framedata.
		/// </summary>
		static Delegate GetIsFinHandler ()
		{
			if (cb_isFin == null)
				cb_isFin = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFin);
			return cb_isFin;
		}

		/// <summary>
		/// Java calls this when isFin() is invoked on the Java peer of a managed implementation.
		/// DoNotTransfer leaves the this reference with the calling JNI frame, which owns it.
		/// </summary>
		static bool n_IsFin (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFin;
		}
#pragma warning restore 0169

		/// <summary>
		/// This is an instance field rather than a static one, because the ID comes from this
		/// object's own class_ref, and that class can differ between wrapped objects.
		/// </summary>
		IntPtr id_isFin;
		public bool IsFin {
			get {
				if (id_isFin == IntPtr.Zero)
					id_isFin = JNIEnv.GetMethodID (class_ref, "isFin", "()Z");
				// Calls isFin() virtually on the Java object, so the result comes from the Java
				// implementation.
				return JNIEnv.CallBooleanMethod  (Handle, id_isFin);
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed opcode into a JNI local reference, which Java
			// receives as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.Opcode);
		}
#pragma warning restore 0169

		IntPtr id_getOpcode;
		public global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Opcode {
			get {
				if (id_getOpcode == IntPtr.Zero)
					id_getOpcode = JNIEnv.GetMethodID (class_ref, "getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				// The returned local reference passes to the wrapper through TransferLocalRef, so
				// it needs no separate deletion. Each read calls getOpcode() again.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (JNIEnv.CallObjectMethod  (Handle, id_getOpcode), JniHandleOwnership.TransferLocalRef);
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Follows the same return path as n_GetOpcode, but for the payload buffer.
			return JNIEnv.ToLocalJniHandle (__this.PayloadData);
		}
#pragma warning restore 0169

		IntPtr id_getPayloadData;
		public Java.Nio.ByteBuffer PayloadData {
			get {
				if (id_getPayloadData == IntPtr.Zero)
					id_getPayloadData = JNIEnv.GetMethodID (class_ref, "getPayloadData", "()Ljava/nio/ByteBuffer;");
				// The wrapper takes ownership of the local reference returned by getPayloadData().
				// Nothing is cached between reads except the method ID.
				return global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (JNIEnv.CallObjectMethod  (Handle, id_getPayloadData), JniHandleOwnership.TransferLocalRef);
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Mirrors n_IsFin: it reads the managed implementation's TransfereMasked and returns
			// it to Java as a JNI boolean.
			return __this.TransfereMasked;
		}
#pragma warning restore 0169

		IntPtr id_getTransfereMasked;
		public bool TransfereMasked {
			get {
				if (id_getTransfereMasked == IntPtr.Zero)
					id_getTransfereMasked = JNIEnv.GetMethodID (class_ref, "getTransfereMasked", "()Z");
				// Resolved against this object's runtime class, as with isFin.
				return JNIEnv.CallBooleanMethod  (Handle, id_getTransfereMasked);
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
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument frame is wrapped with DoNotTransfer too, because that reference also
			// belongs to the calling Java frame.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Append (p0);
		}
#pragma warning restore 0169

		IntPtr id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		public void Append (Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0)
		{
			if (id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == IntPtr.Zero)
				id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNIEnv.GetMethodID (class_ref, "append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V");
			// JValue carries p0's JNI handle as the single object argument required by the
			// (Framedata)V signature.
			JNIEnv.CallVoidMethod (Handle, id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_, new JValue (p0));
		}

	}

}
