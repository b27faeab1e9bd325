/*
 * Exposes a Java websocket draft class and its two nested enums to .NET through JNI. Each field
 * property looks up its JNI field ID on first use, caches it in a static IntPtr, and then reads or
 * writes the Java field through class_ref, which resolves and caches the Java class. Each abstract
 * method's Register attribute names a handler getter. That getter builds and caches a delegate
 * whose n_ callback turns raw JNI handles into managed wrappers, calls the .NET override, and
 * hands the result back to Java as a local reference. The nested CloseHandshakeType and
 * HandshakeState enums fetch their constants and values() the same way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft", DoNotGenerateAcw=true)]
	public abstract partial class Draft : global::Java.Lang.Object {

		/// <summary>
		/// These field IDs start as IntPtr.Zero, which means "not looked up yet"; the matching
		/// property fills each one in on first access, so GetStaticFieldID is paid once per field
		/// rather than once per read.
		/// </summary>
		static IntPtr FLASH_POLICY_REQUEST_jfieldId;
		static IntPtr INITIAL_FAMESIZE_jfieldId;
		static IntPtr MAX_FAME_SIZE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/field[@name='FLASH_POLICY_REQUEST']"
		[Register ("FLASH_POLICY_REQUEST")]
		public static unsafe global::System.Collections.Generic.IList<byte> FlashPolicyRequest {
			get {
				// The lookup is not locked, so concurrent first readers may each call
				// GetStaticFieldID before one of them stores the result.
				if (FLASH_POLICY_REQUEST_jfieldId == IntPtr.Zero)
					FLASH_POLICY_REQUEST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FLASH_POLICY_REQUEST", "[B");
				// "[B" is the JNI signature for byte[]. GetStaticObjectField yields a local
				// reference, and TransferLocalRef hands it to FromJniHandle so the wrapper takes
				// ownership instead of leaving it to pile up in the JNI frame.
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, FLASH_POLICY_REQUEST_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/field[@name='INITIAL_FAMESIZE']"
		[Register ("INITIAL_FAMESIZE")]
		public static unsafe int InitialFamesize {
			get {
				// "I" is the JNI signature for int. The getter and setter share one cached ID, so
				// whichever runs first performs the lookup.
				if (INITIAL_FAMESIZE_jfieldId == IntPtr.Zero)
					INITIAL_FAMESIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INITIAL_FAMESIZE", "I");
				// The value itself is not cached: every read goes to the Java static, so changes
				// made on the Java side show up immediately.
				return JNIEnv.GetStaticIntField (class_ref, INITIAL_FAMESIZE_jfieldId);
			}
			set {
				if (INITIAL_FAMESIZE_jfieldId == IntPtr.Zero)
					INITIAL_FAMESIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INITIAL_FAMESIZE", "I");
				try {
					// This writes the Java static directly. Because the field is static, the new
					// value applies to every draft in the process, not just one instance.
					JNIEnv.SetStaticField (class_ref, INITIAL_FAMESIZE_jfieldId, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/field[@name='MAX_FAME_SIZE']"
		[Register ("MAX_FAME_SIZE")]
		public static unsafe int MaxFameSize {
			get {
				// MaxFameSize follows the same lazy-ID and direct read/write pattern as
				// InitialFamesize, keyed on its own cached field ID.
				if (MAX_FAME_SIZE_jfieldId == IntPtr.Zero)
					MAX_FAME_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAX_FAME_SIZE", "I");
				return JNIEnv.GetStaticIntField (class_ref, MAX_FAME_SIZE_jfieldId);
			}
			set {
				if (MAX_FAME_SIZE_jfieldId == IntPtr.Zero)
					MAX_FAME_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAX_FAME_SIZE", "I");
				try {
					JNIEnv.SetStaticField (class_ref, MAX_FAME_SIZE_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// An instance field ID still belongs to the class, so a single static cache serves every
		/// Draft object.
		/// </summary>
		static IntPtr continuousFrameType_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/field[@name='continuousFrameType']"
		[Register ("continuousFrameType")]
		protected Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode ContinuousFrameType {
			get {
				// The signature uses '$' because Opcode is a class nested inside Framedata. The
				// field is looked up on class_ref but read through this object's Handle.
				if (continuousFrameType_jfieldId == IntPtr.Zero)
					continuousFrameType_jfieldId = JNIEnv.GetFieldID (class_ref, "continuousFrameType", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
					// Despite its indentation, this line is not part of the if: it runs on every
					// call, whether or not the ID was just looked up.
					IntPtr __ret = JNIEnv.GetObjectField (Handle, continuousFrameType_jfieldId);
					// TransferLocalRef lets GetObject release the local reference returned by
					// GetObjectField once it has produced or found the managed wrapper.
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (continuousFrameType_jfieldId == IntPtr.Zero)
					continuousFrameType_jfieldId = JNIEnv.GetFieldID (class_ref, "continuousFrameType", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
					// The managed value is turned into a fresh local reference that this setter
					// owns, so it must delete that reference itself.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, continuousFrameType_jfieldId, native_value);
				} finally {
					// Deleting in finally releases the local reference even when SetField throws,
					// so repeated assignments cannot exhaust the JNI local-reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the resolved Java class. It is hidden with new so code in this class uses Draft's
		/// class rather than the base class's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// The cache is passed by ref so FindClass can store the handle it resolves. Every
				// static field and method lookup in this class goes through this property.
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this reports this binding's Java class and managed type to
		/// the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Draft); }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped; transfer decides whether this wrapper
		/// takes ownership of javaReference or only borrows it.
		/// </summary>
		protected Draft (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/constructor[@name='Draft' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Draft () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java peer exists, for example because Java
			// created this object, so returning here avoids building a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java peer is created from the subclass's own type,
				// so the Java object matches the subclass whose overrides the n_ callbacks
				// dispatch to.
				if (GetType () != typeof (Draft)) {
					// SetHandle binds the newly allocated Java object to this managed object
					// before FinishCreateInstance runs the "()V" constructor, so callbacks during
					// construction can find it.
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
				} else {
					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				}
			} finally {
			}
		}

		/// <summary>
		/// The delegate cache and the method-ID cache for checkAlloc; the delegate is built once by
		/// the handler getter below.
		/// </summary>
		static Delegate cb_checkAlloc_I;
		static IntPtr id_checkAlloc_I;
#pragma warning disable 0169
		static Delegate GetCheckAlloc_IHandler ()
		{
			// Builds the delegate once and reuses it. JNINativeWrapper.CreateDelegate wraps
			// n_CheckAlloc_I so it can be handed to Java as a native callback.
			if (cb_checkAlloc_I == null)
				cb_checkAlloc_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_CheckAlloc_I);
			return cb_checkAlloc_I;
		}

		/// <summary>
		/// A JNI entry point: jnienv and native__this come from the Java caller, and p0 is passed
		/// through unchanged.
		/// </summary>
		static int n_CheckAlloc_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// DoNotTransfer is used because the this-reference belongs to the Java caller; the
			// wrapper must not release it.
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int result needs no conversion and goes back to Java as is.
			return __this.CheckAlloc (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method IDs for readLine and readStringLine, paired with the continuousFrame
		/// delegate and method-ID caches below.
		/// </summary>
		static IntPtr id_readLine_Ljava_nio_ByteBuffer_;
		static IntPtr id_readStringLine_Ljava_nio_ByteBuffer_;
		static Delegate cb_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z;
		static IntPtr id_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z;
#pragma warning disable 0169
		static Delegate GetContinuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_ZHandler ()
		{
			// The delegate's signature mirrors the Java method: an env pointer, this, two object
			// handles, a boolean, and an object handle as the return value.
			if (cb_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z == null)
				cb_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_ContinuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z);
			return cb_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z;
		}

		static IntPtr n_ContinuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both object arguments are borrowed from Java with DoNotTransfer, so wrapping them
			// does not take ownership of the caller's references.
			global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode p0 = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p1 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The managed list of frames is converted into a java.util.List local reference, which
			// Java takes over when this method returns.
			IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.ContinuousFrame (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_copyInstance;
#pragma warning disable 0169
		static Delegate GetCopyInstanceHandler ()
		{
			if (cb_copyInstance == null)
				cb_copyInstance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CopyInstance);
			return cb_copyInstance;
		}

		static IntPtr n_CopyInstance (IntPtr jnienv, IntPtr native__this)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Draft returned by the override is turned into a local reference that Java
			// receives as its return value.
			return JNIEnv.ToLocalJniHandle (__this.CopyInstance ());
		}
#pragma warning restore 0169

		static Delegate cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
#pragma warning disable 0169
		static Delegate GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		static IntPtr n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The frame argument is wrapped through the IFramedata interface, so any Java
			// implementation of Framedata is accepted.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The ByteBuffer returned by CreateBinaryFrame is handed to Java as a local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateBinaryFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The two createFrames overloads have separate caches and handlers because their Java
		/// signatures differ: one takes a String, the other a ByteBuffer.
		/// </summary>
		static Delegate cb_createFrames_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetCreateFrames_Ljava_lang_String_ZHandler ()
		{
			if (cb_createFrames_Ljava_lang_String_Z == null)
				cb_createFrames_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_CreateFrames_Ljava_lang_String_Z);
			return cb_createFrames_Ljava_lang_String_Z;
		}

		static IntPtr n_CreateFrames_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string. DoNotTransfer leaves the caller's
			// reference intact.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// C# overload resolution picks the string overload of CreateFrames here, and the
			// ByteBuffer overload in the matching callback below.
			IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.CreateFrames (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_createFrames_Ljava_nio_ByteBuffer_Z;
#pragma warning disable 0169
		static Delegate GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler ()
		{
			if (cb_createFrames_Ljava_nio_ByteBuffer_Z == null)
				cb_createFrames_Ljava_nio_ByteBuffer_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_CreateFrames_Ljava_nio_ByteBuffer_Z);
			return cb_createFrames_Ljava_nio_ByteBuffer_Z;
		}

		static IntPtr n_CreateFrames_Ljava_nio_ByteBuffer_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The buffer is borrowed with DoNotTransfer, so the Java caller still owns it after
			// the override returns.
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// As with the string overload, the resulting frame list becomes a java.util.List local
			// reference for Java to own.
			IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.CreateFrames (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_getCloseHandshakeType;
#pragma warning disable 0169
		static Delegate GetGetCloseHandshakeTypeHandler ()
		{
			if (cb_getCloseHandshakeType == null)
				cb_getCloseHandshakeType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCloseHandshakeType);
			return cb_getCloseHandshakeType;
		}

		static IntPtr n_GetCloseHandshakeType (IntPtr jnienv, IntPtr native__this)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The enum value returned by the override goes back to Java as a local reference to
			// the matching Java constant.
			return JNIEnv.ToLocalJniHandle (__this.GetCloseHandshakeType ());
		}
#pragma warning restore 0169

		static Delegate cb_reset;
#pragma warning disable 0169
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override runs on the Java caller's thread; nothing here synchronizes with other
			// calls on the same draft.
			__this.Reset ();
		}
#pragma warning restore 0169

		static Delegate cb_translateFrame_Ljava_nio_ByteBuffer_;
#pragma warning disable 0169
		static Delegate GetTranslateFrame_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_translateFrame_Ljava_nio_ByteBuffer_ == null)
				cb_translateFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_TranslateFrame_Ljava_nio_ByteBuffer_);
			return cb_translateFrame_Ljava_nio_ByteBuffer_;
		}

		static IntPtr n_TranslateFrame_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Draft __this = global::Java.Lang.Object.GetObject<Draft> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming buffer is wrapped without taking ownership before it is passed to
			// TranslateFrame.
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The list of frames produced by TranslateFrame is returned to Java as a
			// java.util.List local reference.
			IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.TranslateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='copyInstance' and count(parameter)=0]"
		[Register ("copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetCopyInstanceHandler")]
		public abstract Com.Mixpanel.Android.Java_websocket.Drafts.Draft CopyInstance ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='createBinaryFrame' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("createBinaryFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;", "GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public abstract global::Java.Nio.ByteBuffer CreateBinaryFrame (global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='createFrames' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("createFrames", "(Ljava/lang/String;Z)Ljava/util/List;", "GetCreateFrames_Ljava_lang_String_ZHandler")]
		public abstract global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames (string p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='createFrames' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='boolean']]"
		[Register ("createFrames", "(Ljava/nio/ByteBuffer;Z)Ljava/util/List;", "GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler")]
		public abstract global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames (global::Java.Nio.ByteBuffer p0, bool p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='getCloseHandshakeType' and count(parameter)=0]"
		[Register ("getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "GetGetCloseHandshakeTypeHandler")]
		public abstract global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType GetCloseHandshakeType ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public abstract void Reset ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='translateFrame' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
		[Register ("translateFrame", "(Ljava/nio/ByteBuffer;)Ljava/util/List;", "GetTranslateFrame_Ljava_nio_ByteBuffer_Handler")]
		public abstract global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> TranslateFrame (global::Java.Nio.ByteBuffer p0);

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.CloseHandshakeType']"
		[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType", DoNotGenerateAcw=true)]
		public sealed class CloseHandshakeType : global::Java.Lang.Enum {

			/// <summary>
			/// Field IDs for the NONE, ONEWAY and TWOWAY constants are looked up lazily, one cache
			/// per constant.
			/// </summary>
			static IntPtr NONE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.CloseHandshakeType']/field[@name='NONE']"
			[Register ("NONE")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType None {
				get {
					if (NONE_jfieldId == IntPtr.Zero)
						NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
					// Each access reads the Java static again, and TransferLocalRef lets GetObject
					// release the fetched local reference.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr ONEWAY_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.CloseHandshakeType']/field[@name='ONEWAY']"
			[Register ("ONEWAY")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType Oneway {
				get {
					if (ONEWAY_jfieldId == IntPtr.Zero)
						ONEWAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ONEWAY", "Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
					// Oneway uses the same fetch-and-wrap steps as None, keyed on its own cached
					// field ID.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ONEWAY_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr TWOWAY_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.CloseHandshakeType']/field[@name='TWOWAY']"
			[Register ("TWOWAY")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType Twoway {
				get {
					if (TWOWAY_jfieldId == IntPtr.Zero)
						TWOWAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TWOWAY", "Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
					// Twoway uses the same fetch-and-wrap steps as None, keyed on its own cached
					// field ID.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TWOWAY_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static new IntPtr java_class_handle;
			/// <summary>
			/// This class_ref hides Draft's, so field and method lookups inside CloseHandshakeType
			/// resolve against Draft$CloseHandshakeType rather than Draft.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType", ref java_class_handle);
				}
			}

			/// <summary>
			/// Internal, so outside code cannot wrap arbitrary handles as this enum; instances are
			/// obtained through the static constants or Values.
			/// </summary>
			internal CloseHandshakeType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (CloseHandshakeType); }
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// id_values caches the method ID for the Java values() method used below.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.CloseHandshakeType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
				try {
					// The Java array becomes a managed array of CloseHandshakeType wrappers. The
					// cast is needed because GetArray returns a general Array, and
					// TransferLocalRef lets it release the array reference.
					return (Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType));
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.HandshakeState']"
		[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft$HandshakeState", DoNotGenerateAcw=true)]
		public sealed class HandshakeState : global::Java.Lang.Enum {

			/// <summary>
			/// HandshakeState follows the same pattern with two constants, MATCHED and NOT_MATCHED,
			/// each with its own lazily filled field ID.
			/// </summary>
			static IntPtr MATCHED_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.HandshakeState']/field[@name='MATCHED']"
			[Register ("MATCHED")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState Matched {
				get {
					if (MATCHED_jfieldId == IntPtr.Zero)
						MATCHED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MATCHED", "Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;");
					// Reads the current Java static and wraps it, taking ownership of the local
					// reference so nothing leaks.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MATCHED_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NOT_MATCHED_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.HandshakeState']/field[@name='NOT_MATCHED']"
			[Register ("NOT_MATCHED")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState NotMatched {
				get {
					if (NOT_MATCHED_jfieldId == IntPtr.Zero)
						NOT_MATCHED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOT_MATCHED", "Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;");
					// NotMatched follows the same steps as Matched, using its own cached field ID.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NOT_MATCHED_jfieldId);
					return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static new IntPtr java_class_handle;
			/// <summary>
			/// This class_ref hides Draft's, so lookups inside HandshakeState resolve against
			/// Draft$HandshakeState.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft$HandshakeState", ref java_class_handle);
				}
			}

			/// <summary>
			/// Internal, so instances come only from the runtime wrapping existing Java constants.
			/// </summary>
			internal HandshakeState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (HandshakeState); }
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// id_values caches the method ID for this enum's values() method.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft.HandshakeState']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;", "")]
			public static unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;");
				try {
					// The Java array is converted into a managed HandshakeState array typed by the
					// passed Type, and GetArray takes ownership of the local reference.
					return (Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState));
				} finally {
				}
			}

		}
	}
}
