/*
 * Wraps a Java WebSocket draft object so managed code can read and write its frame-buffer state
 * and call its frame and handshake methods through JNI, and so Java can call back into managed
 * overrides. Each field accessor and method wrapper looks up its JNI field or method ID from
 * class_ref on first use and caches it in a static, then reads, writes or calls on the object
 * behind Handle. Method wrappers compare GetType() with ThresholdType to choose between a virtual
 * call and a non-virtual call pinned to ThresholdClass. The static Get...Handler methods supply
 * cached delegates to the n_... entry points. Those entry points turn JNI handles back into
 * managed objects, call the managed member, and hand any object result back as a new local
 * reference. The frame-marker constants are sbyte because Java bytes are signed, so the end marker
 * reads -1 rather than 255.
 */
using System;
using System.Collections;
using Android.Runtime;
using Java.Interop;
using Com.Mixpanel.Android.Java_websocket.Framing;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft_75", DoNotGenerateAcw=true)]
	public partial class Draft_75 : global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='CR']"
		[global::Android.Runtime.Register ("CR")]
		public const sbyte Cr = (sbyte)13;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='END_OF_FRAME']"
		[global::Android.Runtime.Register ("END_OF_FRAME")]
		public const sbyte EndOfFrame = (sbyte)-1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='LF']"
		[global::Android.Runtime.Register ("LF")]
		public const sbyte Lf = (sbyte)10;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='START_OF_FRAME']"
		[global::Android.Runtime.Register ("START_OF_FRAME")]
		public const sbyte StartOfFrame = (sbyte)0;

			/// <summary>
			/// Cached JNI field ID for currentFrame; zero means it has not been looked up yet. A
			/// field ID stays valid while the class is loaded, so one lookup serves every instance.
			/// </summary>
			static IntPtr currentFrame_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='currentFrame']"
		[Register ("currentFrame")]
		protected Java.Nio.ByteBuffer CurrentFrame {
			get {
				if (currentFrame_jfieldId == IntPtr.Zero)
					currentFrame_jfieldId = JNIEnv.GetFieldID (class_ref, "currentFrame", "Ljava/nio/ByteBuffer;");
				// GetObjectField returns a new local reference, and TransferLocalRef lets
				// GetObject take it over and release it, so repeated reads do not fill the JNI
				// local reference table.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, currentFrame_jfieldId);
				return global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer>(__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (currentFrame_jfieldId == IntPtr.Zero)
					currentFrame_jfieldId = JNIEnv.GetFieldID (class_ref, "currentFrame", "Ljava/nio/ByteBuffer;");
				// ToLocalJniHandle makes a local reference to value just for this call; the
				// finally block deletes it whether or not SetField throws, while the Java field
				// keeps its own reference to the buffer.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, currentFrame_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}

			}
		}

			/// <summary>
			/// Cached field ID for readingState; "Z" is the JNI type signature for boolean.
			/// </summary>
			static IntPtr readingState_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='readingState']"
		[Register ("readingState")]
		protected bool ReadingState {
			get {
				if (readingState_jfieldId == IntPtr.Zero)
					readingState_jfieldId = JNIEnv.GetFieldID (class_ref, "readingState", "Z");
				return JNIEnv.GetBooleanField (Handle, readingState_jfieldId);
			} set {
				if (readingState_jfieldId == IntPtr.Zero)
					readingState_jfieldId = JNIEnv.GetFieldID (class_ref, "readingState", "Z");
				// A boolean is passed by value, so no local reference is created and the finally
				// block has nothing to release.
				try {
					JNIEnv.SetField (Handle, readingState_jfieldId, value);
				} finally {
				}
			}
		}

			/// <summary>
			/// Cached field ID for readyframes, which is typed as java.util.List on the Java side.
			/// </summary>
			static IntPtr readyframes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/field[@name='readyframes']"
		[Register ("readyframes")]
		protected System.Collections.IList Readyframes {
			get {
				if (readyframes_jfieldId == IntPtr.Zero)
					readyframes_jfieldId = JNIEnv.GetFieldID (class_ref, "readyframes", "Ljava/util/List;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, readyframes_jfieldId);
				// FromJniHandle presents the Java list as an IList; with TransferLocalRef it takes
				// over the local reference returned by GetObjectField.
				return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (readyframes_jfieldId == IntPtr.Zero)
					readyframes_jfieldId = JNIEnv.GetFieldID (class_ref, "readyframes", "Ljava/util/List;");
				// JavaList.ToLocalJniHandle turns the managed IList into a local reference to a
				// Java list, and that reference is deleted after SetField, as with CurrentFrame.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, readyframes_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}

			}
		}
		/// <summary>
		/// Holds the Java class reference once FindClass has resolved it; it is passed by ref so
		/// later calls reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class for this wrapper; every field and method ID lookup in this class
		/// starts from it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft_75", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark the class level whose Java implementation the
		/// method wrappers target; a subclass that overrides both, as Draft_76 does, moves that
		/// level down to itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Draft_75); }
		}

		/// <summary>
		/// Wraps an existing Java object handle; transfer says whether this wrapper takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		protected Draft_75 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached method ID of the Java no-argument constructor, used only when the object being
		/// built is exactly Draft_75.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/constructor[@name='Draft_75' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public Draft_75 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached to this instance, no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass gets its Java object from its own Java type via GetType(), so
				// Java-side calls to overridden methods can reach the managed overrides through
				// the registered handlers. For example, a class MyDraft : Draft_75 takes this
				// branch and never uses the Draft_75 constructor ID.
				if (GetType () != typeof (Draft_75)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance runs the Java constructor on the object that
					// StartCreateInstance allocated; SetHandle must come first so that Handle
					// refers to the new object.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// For exactly Draft_75, the object is allocated with the Java Draft_75 class and
				// its ()V constructor is run.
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
		/// Cached delegate for Java's copyInstance callback, created once on first request.
		/// </summary>
		static Delegate cb_copyInstance;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in CopyInstance's Register attribute; the runtime calls it to
		/// bind the Java method to n_CopyInstance for managed subclasses.
		/// </summary>
		static Delegate GetCopyInstanceHandler ()
		{
			if (cb_copyInstance == null)
				cb_copyInstance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CopyInstance);
			return cb_copyInstance;
		}

		static IntPtr n_CopyInstance (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this reference belongs to the JVM call frame, so
			// the wrapper must not delete it.
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result goes back to Java as a new local reference, which the JVM
			// releases after the native call returns.
			return JNIEnv.ToLocalJniHandle (__this.CopyInstance ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for copyInstance on this class.
		/// </summary>
		static IntPtr id_copyInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/method[@name='copyInstance' and count(parameter)=0]"
		[Register ("copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetCopyInstanceHandler")]
		public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft CopyInstance ()
		{
			if (id_copyInstance == IntPtr.Zero)
				id_copyInstance = JNIEnv.GetMethodID (class_ref, "copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;");
			try {

				// When the object is exactly this class level (GetType() equals ThresholdType), an
				// ordinary virtual call is made. For a managed subclass, a virtual call would go
				// through Java dispatch back into n_CopyInstance and the subclass override, and it
				// would loop when that override calls base. The non-virtual call pins the Java
				// implementation on ThresholdClass instead. For example, a Draft_76 object gets
				// the virtual call, because Draft_76 overrides ThresholdType to typeof(Draft_76).
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (JNIEnv.CallObjectMethod (Handle, id_copyInstance), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for Java's createBinaryFrame(Framedata), which Java calls on managed
		/// subclasses through the handler below.
		/// </summary>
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The frame argument is wrapped as IFramedata without taking over its reference, since
			// the JVM owns it.
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The object returned by CreateBinaryFrame goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.CreateBinaryFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;

		/// <summary>
		/// Delegate cache for Java's createBuffer callback.
		/// </summary>
		static Delegate cb_createBuffer;
#pragma warning disable 0169
		static Delegate GetCreateBufferHandler ()
		{
			if (cb_createBuffer == null)
				cb_createBuffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreateBuffer);
			return cb_createBuffer;
		}

		static IntPtr n_CreateBuffer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateBuffer ());
		}
#pragma warning restore 0169

		static IntPtr id_createBuffer;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/method[@name='createBuffer' and count(parameter)=0]"
		[Register ("createBuffer", "()Ljava/nio/ByteBuffer;", "GetCreateBufferHandler")]
		public virtual unsafe global::Java.Nio.ByteBuffer CreateBuffer ()
		{
			// Cached method ID for createBuffer, looked up on first call.
			if (id_createBuffer == IntPtr.Zero)
				id_createBuffer = JNIEnv.GetMethodID (class_ref, "createBuffer", "()Ljava/nio/ByteBuffer;");
			try {

				// This uses the same virtual or non-virtual choice as CopyInstance; both branches
				// wrap the returned local reference with TransferLocalRef.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (JNIEnv.CallObjectMethod (Handle, id_createBuffer), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createBuffer", "()Ljava/nio/ByteBuffer;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for createFrames(String, boolean).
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is converted into a .NET string; the incoming reference stays with
			// the JVM.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The bool arrives as a plain JNI primitive; the returned frame collection is
			// converted into a local reference to a Java List of IFramedata.
			IntPtr __ret = JavaList<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle ( __this.CreateFrames (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createFrames_Ljava_lang_String_Z;

		/// <summary>
		/// Delegate cache for the ByteBuffer overload of createFrames; it has the same Func shape
		/// as the String overload and differs only in how the first argument is unwrapped.
		/// </summary>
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The ByteBuffer is wrapped without taking over its reference.
			Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JavaList<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle ( __this.CreateFrames (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createFrames_Ljava_nio_ByteBuffer_Z;

		/// <summary>
		/// Delegate cache for getCloseHandshakeType.
		/// </summary>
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The close handshake type is an object, so it goes back to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetCloseHandshakeType ());
		}
#pragma warning restore 0169

		static IntPtr id_getCloseHandshakeType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/method[@name='getCloseHandshakeType' and count(parameter)=0]"
		[Register ("getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "GetGetCloseHandshakeTypeHandler")]
		public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType GetCloseHandshakeType ()
		{
			if (id_getCloseHandshakeType == IntPtr.Zero)
				id_getCloseHandshakeType = JNIEnv.GetMethodID (class_ref, "getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
			try {

				// This uses the same dispatch choice as CopyInstance, and the result is wrapped as
				// Draft.CloseHandshakeType.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (JNIEnv.CallObjectMethod (Handle, id_getCloseHandshakeType), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for increaseBuffer(ByteBuffer).
		/// </summary>
		static Delegate cb_increaseBuffer_Ljava_nio_ByteBuffer_;
#pragma warning disable 0169
		static Delegate GetIncreaseBuffer_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_increaseBuffer_Ljava_nio_ByteBuffer_ == null)
				cb_increaseBuffer_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_IncreaseBuffer_Ljava_nio_ByteBuffer_);
			return cb_increaseBuffer_Ljava_nio_ByteBuffer_;
		}

		static IntPtr n_IncreaseBuffer_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The buffer that IncreaseBuffer returns is passed back to Java as a new local
			// reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.IncreaseBuffer (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_increaseBuffer_Ljava_nio_ByteBuffer_;

		/// <summary>
		/// Delegate cache for reset; it is an Action rather than a Func because the Java method
		/// returns void.
		/// </summary>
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Nothing is returned, so no handle conversion follows the managed Reset call.
			__this.Reset ();
		}
#pragma warning restore 0169

		static IntPtr id_reset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_75']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public override unsafe void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			try {

				// Void calls take the same virtual or non-virtual route as the other wrappers,
				// keyed on ThresholdType.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_reset);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reset", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for translateFrame(ByteBuffer).
		/// </summary>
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
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The IFramedata list returned by TranslateFrame is converted into a local reference
			// to a Java List for the caller.
			IntPtr __ret = JavaList<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle ( __this.TranslateFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_translateFrame_Ljava_nio_ByteBuffer_;

		/// <summary>
		/// Delegate cache for translateRegularFrame(ByteBuffer); it mirrors translateFrame in
		/// signature and conversion.
		/// </summary>
		static Delegate cb_translateRegularFrame_Ljava_nio_ByteBuffer_;
#pragma warning disable 0169
		static Delegate GetTranslateRegularFrame_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_translateRegularFrame_Ljava_nio_ByteBuffer_ == null)
				cb_translateRegularFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_TranslateRegularFrame_Ljava_nio_ByteBuffer_);
			return cb_translateRegularFrame_Ljava_nio_ByteBuffer_;
		}

		static IntPtr n_TranslateRegularFrame_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_75> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// This does the same conversion as n_TranslateFrame: the ByteBuffer is wrapped without
			// ownership, and the IFramedata list goes back as a local reference.
			IntPtr __ret = JavaList<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle ( __this.TranslateRegularFrame (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_translateRegularFrame_Ljava_nio_ByteBuffer_;
	}
}
