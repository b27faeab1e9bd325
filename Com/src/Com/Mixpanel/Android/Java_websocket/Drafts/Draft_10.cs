/*
 * Binds the Java websocket Draft_10 class to .NET in both directions. Outgoing calls such as
 * CopyInstance, GetCloseHandshakeType and Reset resolve a JNI method ID once. They call Java
 * virtually when the object is exactly this type, and non-virtually on ThresholdClass when it is a
 * .NET subclass. Incoming calls arrive through the n_ methods, which Java reaches via the
 * delegates returned by the Get...Handler methods named in each Register attribute; these rebuild
 * managed objects from handles, call the managed virtual member and return results as local
 * references. IncompleteException wraps a nested Java throwable with an int PreferedSize.
 */
using System;
using Android.Runtime;
using Com.Mixpanel.Android.Java_websocket.Framing;
using Java.Nio;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft_10", DoNotGenerateAcw=true)]
	public partial class Draft_10 : Draft {
		/// <summary>
		/// Cache for this class's Java class reference, filled by the first class_ref read and
		/// reused afterwards; Draft_17 hides it with its own field, so the two classes never share
		/// one.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Caches the JNI ID of Java's no-argument constructor; zero until the first exact Draft_10
		/// is built.
		/// </summary>
		static IntPtr id_ctor;
		/// <summary>
		/// Each cb_ field holds the delegate handed to Java for one callback and is built on first
		/// request, so later requests return the same delegate; each id_ field caches a JNI method
		/// ID and stays zero until first use.
		/// </summary>
		static Delegate cb_copyInstance;
		static IntPtr id_copyInstance;
		static Delegate cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		static IntPtr id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		static Delegate cb_createFrames_Ljava_lang_String_Z;
		static IntPtr id_createFrames_Ljava_lang_String_Z;
		static Delegate cb_createFrames_Ljava_nio_ByteBuffer_Z;
		static IntPtr id_createFrames_Ljava_nio_ByteBuffer_Z;
		static Delegate cb_getCloseHandshakeType;
		static IntPtr id_getCloseHandshakeType;
		static Delegate cb_reset;
		static IntPtr id_reset;
		static Delegate cb_translateFrame_Ljava_nio_ByteBuffer_;
		static IntPtr id_translateFrame_Ljava_nio_ByteBuffer_;
		static Delegate cb_translateSingleFrame_Ljava_nio_ByteBuffer_;
		static IntPtr id_translateSingleFrame_Ljava_nio_ByteBuffer_;

		/// <summary>
		/// Adopts an existing Java reference without creating a Java object; Draft_17's constructor
		/// chains here so that only Draft_17 creates its Java instance.
		/// </summary>
		protected Draft_10 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/constructor[@name='Draft_10' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public Draft_10 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// After the base call with IntPtr.Zero, Handle is normally still zero. If a peer is
			// already attached, it is kept and no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A .NET subclass needs a Java object of the Java type registered for that
				// subclass, so creation goes by GetType() and the constructor signature rather
				// than by Draft_10's class reference.
				if (GetType () != typeof (Draft_10)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V", Array.Empty<JValue> ()),
							JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance allocates the Java object and FinishCreateInstance then
					// runs its constructor, so SetHandle must come between them for Handle to be
					// valid in the second call.
					JNIEnv.FinishCreateInstance (Handle, "()V", Array.Empty<JValue> ());
					return;
				}

				// For an exact Draft_10, the constructor ID is cached and the object is built from
				// Draft_10's class reference.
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
		/// FindClass fills java_class_handle on the first read and returns the cached reference
		/// later. Because this static property binds here, every ID lookup in Draft_10's methods
		/// resolves against Draft_10, even when reached from a Draft_17 instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft_10", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark the binding level. The overrides below compare
		/// GetType() with ThresholdType, and when the two differ they call the Java method
		/// non-virtually on ThresholdClass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Draft_10); }
		}

		/// <summary>
		/// Named by the third argument of CopyInstance's Register attribute; the delegate is built
		/// once by JNINativeWrapper.CreateDelegate and cached in cb_copyInstance.
		/// </summary>
		static Delegate GetCopyInstanceHandler ()
		{
			if (cb_copyInstance == null)
				cb_copyInstance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CopyInstance);
			return cb_copyInstance;
		}

		static IntPtr n_CopyInstance (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer applies because the this reference belongs to the Java caller, so
			// GetObject only looks up or wraps it and does not release it.
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the managed virtual CopyInstance, so a .NET override runs; the result goes
			// back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.CopyInstance ());
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='copyInstance' and count(parameter)=0]"
		[Register ("copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetCopyInstanceHandler")]
		public override global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft CopyInstance ()
		{
			if (id_copyInstance == IntPtr.Zero)
				id_copyInstance = JNIEnv.GetMethodID (class_ref, "copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;");
			try {
				// For an exact Draft_10, GetType() equals ThresholdType and the cached virtual
				// call is taken. Take a .NET subclass that overrides CopyInstance and calls base:
				// it lands in the else branch. A virtual call there would reach the subclass's
				// Java override, come back through n_CopyInstance and recurse. The call is
				// therefore made non-virtually on ThresholdClass, with the method ID looked up on
				// each call.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (JNIEnv.CallObjectMethod  (Handle, id_copyInstance), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		/// <summary>
		/// Both this and the frame argument are borrowed references wrapped with DoNotTransfer; the
		/// frame is wrapped as IFramedata before the managed CreateBinaryFrame runs.
		/// </summary>
		static IntPtr n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0 = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateBinaryFrame (p0));
			return __ret;
		}

		static Delegate GetCreateFrames_Ljava_lang_String_ZHandler ()
		{
			if (cb_createFrames_Ljava_lang_String_Z == null)
				cb_createFrames_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_CreateFrames_Ljava_lang_String_Z);
			return cb_createFrames_Ljava_lang_String_Z;
		}

		/// <summary>
		/// The Java string is read into a .NET string with GetString, and the bool arrives already
		/// converted by the delegate signature. JavaList&lt;IFramedata&gt;.ToLocalJniHandle turns
		/// the returned frame list into a Java list reference.
		/// </summary>
		static IntPtr n_CreateFrames_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.CreateFrames (p0, p1));
			return __ret;
		}

		static Delegate GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler ()
		{
			if (cb_createFrames_Ljava_nio_ByteBuffer_Z == null)
				cb_createFrames_Ljava_nio_ByteBuffer_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_CreateFrames_Ljava_nio_ByteBuffer_Z);
			return cb_createFrames_Ljava_nio_ByteBuffer_Z;
		}

		/// <summary>
		/// Same shape as the string overload, but the payload is wrapped as a ByteBuffer with
		/// DoNotTransfer before CreateFrames runs.
		/// </summary>
		static IntPtr n_CreateFrames_Ljava_nio_ByteBuffer_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.CreateFrames (p0, p1));
			return __ret;
		}

		static Delegate GetGetCloseHandshakeTypeHandler ()
		{
			if (cb_getCloseHandshakeType == null)
				cb_getCloseHandshakeType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCloseHandshakeType);
			return cb_getCloseHandshakeType;
		}

		/// <summary>
		/// The handshake type object returned by the managed override goes back to Java as a local
		/// reference.
		/// </summary>
		static IntPtr n_GetCloseHandshakeType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetCloseHandshakeType ());
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='getCloseHandshakeType' and count(parameter)=0]"
		[Register ("getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "GetGetCloseHandshakeTypeHandler")]
		public override global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType GetCloseHandshakeType ()
		{
			if (id_getCloseHandshakeType == IntPtr.Zero)
				id_getCloseHandshakeType = JNIEnv.GetMethodID (class_ref, "getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;");
			try {
				// Same dispatch rule as CopyInstance: a virtual call on the cached ID for an exact
				// Draft_10, and a non-virtual call on ThresholdClass otherwise.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (JNIEnv.CallObjectMethod  (Handle, id_getCloseHandshakeType), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Reset returns nothing, so the callback only locates the managed object and runs its
		/// virtual Reset.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reset ();
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public override void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			try {
				// The non-virtual branch avoids the same callback loop as CopyInstance when a .NET
				// subclass overrides Reset and calls base.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_reset);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reset", "()V"));
			} finally {
			}
		}

		static Delegate GetTranslateFrame_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_translateFrame_Ljava_nio_ByteBuffer_ == null)
				cb_translateFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_TranslateFrame_Ljava_nio_ByteBuffer_);
			return cb_translateFrame_Ljava_nio_ByteBuffer_;
		}

		/// <summary>
		/// Passes the borrowed ByteBuffer to the managed TranslateFrame and returns its IFramedata
		/// list as a Java list reference.
		/// </summary>
		static IntPtr n_TranslateFrame_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle (__this.TranslateFrame (p0));
			return __ret;
		}

		static Delegate GetTranslateSingleFrame_Ljava_nio_ByteBuffer_Handler ()
		{
			if (cb_translateSingleFrame_Ljava_nio_ByteBuffer_ == null)
				cb_translateSingleFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_TranslateSingleFrame_Ljava_nio_ByteBuffer_);
			return cb_translateSingleFrame_Ljava_nio_ByteBuffer_;
		}

		/// <summary>
		/// Like n_TranslateFrame, but TranslateSingleFrame yields one object, which goes back
		/// through JNIEnv.ToLocalJniHandle rather than a list conversion.
		/// </summary>
		static IntPtr n_TranslateSingleFrame_Ljava_nio_ByteBuffer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10 __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.TranslateSingleFrame (p0));
			return __ret;
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/class[@name='Draft_10.IncompleteException']"
		[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/drafts/Draft_10$IncompleteException", DoNotGenerateAcw=true)]
		public partial class IncompleteException : global::Java.Lang.Throwable {
			/// <summary>
			/// Keeps its own class reference cache, separate from Draft_10's, and applies the same
			/// virtual or non-virtual split to PreferedSize.
			/// </summary>
			internal static IntPtr java_class_handle;
			static IntPtr id_ctor_Lcom_mixpanel_android_java_websocket_drafts_Draft_10_I;
			static Delegate cb_getPreferedSize;
			static IntPtr id_getPreferedSize;

			/// <summary>
			/// Wraps an existing Java exception reference; transfer decides whether this wrapper
			/// takes ownership of it.
			/// </summary>
			protected IncompleteException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/drafts/Draft_10$IncompleteException", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IncompleteException); }
			}

			static Delegate GetGetPreferedSizeHandler ()
			{
				if (cb_getPreferedSize == null)
					cb_getPreferedSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPreferedSize);
				return cb_getPreferedSize;
			}

			/// <summary>
			/// The value goes back to Java as a plain JNI int, so no handle conversion is needed.
			/// </summary>
			static int n_GetPreferedSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10.IncompleteException __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10.IncompleteException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.PreferedSize;
			}

			public virtual unsafe int PreferedSize {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10.IncompleteException']/method[@name='getPreferedSize' and count(parameter)=0]"
				[Register ("getPreferedSize", "()I", "GetGetPreferedSizeHandler")]
				get {
					if (id_getPreferedSize == IntPtr.Zero)
						id_getPreferedSize = JNIEnv.GetMethodID (class_ref, "getPreferedSize", "()I");
					try {
						// CallIntMethod returns the Java int directly; a subclass instance takes
						// the non-virtual path on ThresholdClass so it does not re-enter
						// n_GetPreferedSize.
						if (GetType () == ThresholdType)
							return JNIEnv.CallIntMethod  (Handle, id_getPreferedSize);
						else
							return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPreferedSize", "()I"));
					} finally {
					}
				}
			}

		}
	}
}
