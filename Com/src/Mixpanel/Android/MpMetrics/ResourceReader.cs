/*
 * Binds the Java class com/mixpanel/android/mpmetrics/ResourceReader and its nested Drawables and
 * Ids classes to managed types for Xamarin.Android. Calls run through JNI in both directions.
 * Managed members look up Java method IDs and invoke them on the wrapped Handle. Static n_
 * callbacks, reached through the Get...Handler methods named in each Register attribute, let Java
 * call managed overrides. Each type keeps its own static caches of class handle, method IDs and
 * callback delegates, filled on first use, and ThresholdType with ThresholdClass decides whether a
 * call dispatches virtually or pins the Java implementation.
 */
using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']"
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/ResourceReader", DoNotGenerateAcw=true)]
	public abstract partial class ResourceReader : global::Java.Lang.Object, global::Mixpanel.Android.MpMetrics.IResourceIds {

		/// <summary>
		/// JNI reference to the Java class, stored here by FindClass through class_ref on first use
		/// and handed back on later reads.
		/// </summary>
		static IntPtr java_class_handle;

		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// Java class against which Initialize and the invoker resolve method IDs; the nested
		/// classes hide it with their own class_ref for their Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/mpmetrics/ResourceReader", ref java_class_handle);
			}				
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the base Java.Lang.Object who owns the
		/// passed reference and so whether it must release it.
		/// </summary>
		protected ResourceReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Java class whose own implementation is pinned when a call comes from a managed subclass;
		/// see the branch in Initialize.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() so a method can tell a plain wrapper of this type from an
		/// instance of a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ResourceReader); }
		}

		/// <summary>
		/// Delegate for the getSystemClass callback, kept so later handler requests return the same
		/// object.
		/// </summary>
		static Delegate cb_getSystemClass;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on SystemClass; it supplies the
		/// native method that Java's getSystemClass is bound to, building the delegate only when
		/// the field is still null.
		/// </summary>
		static Delegate GetGetSystemClassHandler ()
		{
			if (cb_getSystemClass == null)
				cb_getSystemClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSystemClass);
			return cb_getSystemClass;
		}

		/// <summary>
		/// Java-to-managed entry point: finds the managed peer of the Java this without taking over
		/// the caller's reference, reads SystemClass, and returns the result as a new local
		/// reference for the JNI caller.
		/// </summary>
		static IntPtr n_GetSystemClass (IntPtr jnienv, IntPtr native__this)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SystemClass);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract here, so a concrete subclass supplies the value; Java reaches a managed
		/// override through n_GetSystemClass.
		/// </summary>
		protected abstract global::Java.Lang.Class SystemClass {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='getSystemClass' and count(parameter)=0]"
			[Register ("getSystemClass", "()Ljava/lang/Class;", "GetGetSystemClassHandler")]
			get;
		}

		static Delegate cb_getLocalClassName_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for getLocalClassName, built once the field is null and reused
		/// afterwards.
		/// </summary>
		static Delegate GetGetLocalClassName_Landroid_content_Context_Handler ()
		{
			if (cb_getLocalClassName_Landroid_content_Context_ == null)
				cb_getLocalClassName_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalClassName_Landroid_content_Context_);
			return cb_getLocalClassName_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the incoming Context handle, runs GetLocalClassName on the managed peer and
		/// returns the managed string as a new Java string; both incoming references stay with the
		/// Java caller (DoNotTransfer).
		/// </summary>
		static IntPtr n_GetLocalClassName_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetLocalClassName (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='getLocalClassName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLocalClassName", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetLocalClassName_Landroid_content_Context_Handler")]
		protected abstract string GetLocalClassName (global::Android.Content.Context p0);

		static Delegate cb_idFromName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for idFromName, created lazily like the other handlers.
		/// </summary>
		static Delegate GetIdFromName_Ljava_lang_String_Handler ()
		{
			if (cb_idFromName_Ljava_lang_String_ == null)
				cb_idFromName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_IdFromName_Ljava_lang_String_);
			return cb_idFromName_Ljava_lang_String_;
		}

		/// <summary>
		/// Only the Java string argument needs converting into a managed string; the int from
		/// IdFromName goes back to Java as is.
		/// </summary>
		static int n_IdFromName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.IdFromName (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_idFromName_Ljava_lang_String_;

		static Delegate cb_initialize;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for initialize, named in the Register attribute on Initialize.
		/// </summary>
		static Delegate GetInitializeHandler ()
		{
			if (cb_initialize == null)
				cb_initialize = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Initialize);
			return cb_initialize;
		}

		/// <summary>
		/// Resolves the managed peer and runs its Initialize, so Java's initialize reaches whatever
		/// managed override the peer has.
		/// </summary>
		static void n_Initialize (IntPtr jnienv, IntPtr native__this)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Initialize ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of ResourceReader.initialize, resolved against class_ref on the first call to
		/// Initialize and reused afterwards.
		/// </summary>
		static IntPtr id_initialize;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='initialize' and count(parameter)=0]"
		[Register ("initialize", "()V", "GetInitializeHandler")]
		protected virtual void Initialize ()
		{
			if (id_initialize == IntPtr.Zero)
				id_initialize = JNIEnv.GetMethodID (class_ref, "initialize", "()V");
			try {

				// When the object is exactly the threshold type, a normal virtual call lets Java
				// pick the implementation. Otherwise a managed subclass overrides Initialize and
				// is bound to Java, so a virtual call would loop back into that override;
				// CallNonvirtualVoidMethod on ThresholdClass runs the Java class's own initialize
				// instead, e.g. a subclass calling base.Initialize() reaches Java's body rather
				// than itself.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_initialize);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "()V"));
			} finally {
			}
		}

		static Delegate cb_knownIdName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetKnownIdName_Ljava_lang_String_Handler ()
		{
			if (cb_knownIdName_Ljava_lang_String_ == null)
				cb_knownIdName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_KnownIdName_Ljava_lang_String_);
			return cb_knownIdName_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the string argument into a managed string; the bool from KnownIdName is returned
		/// to Java unconverted.
		/// </summary>
		static bool n_KnownIdName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.KnownIdName (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_knownIdName_Ljava_lang_String_;

		static Delegate cb_nameForId_I;
#pragma warning disable 0169
		static Delegate GetNameForId_IHandler ()
		{
			if (cb_nameForId_I == null)
				cb_nameForId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_NameForId_I);
			return cb_nameForId_I;
		}

		/// <summary>
		/// The int arrives as a plain value; the managed name from NameForId is turned into a new
		/// Java string for the return.
		/// </summary>
		static IntPtr n_NameForId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Mixpanel.Android.MpMetrics.ResourceReader __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NameForId (p0));
		}
#pragma warning restore 0169

		static IntPtr id_nameForId_I;

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/class[@name='Drawables']"
		[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/ResourceReader$Drawables", DoNotGenerateAcw=true)]
		public partial class Drawables : global::Mixpanel.Android.MpMetrics.ResourceReader {

			/// <summary>
			/// Static field of the nested type, separate from the outer one, holding the handle of
			/// the ResourceReader$Drawables Java class.
			/// </summary>
			static IntPtr java_class_handle;

			static IntPtr id_ctor_Ljava_lang_String_Landroid_content_Context_;

			/// <summary>
			/// new hides the outer class_ref, so lookups in Drawables resolve methods on the
			/// Drawables Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/mixpanel/android/mpmetrics/ResourceReader$Drawables", ref java_class_handle);
				}				
			}

			/// <summary>
			/// Wraps an existing Java Drawables object under the ownership rule given by transfer.
			/// </summary>
			protected Drawables (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Makes Drawables the threshold, so a further managed subclass pins the Drawables Java
			/// implementation.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ResourceReader.Drawables); }
			}

			/// <summary>
			/// Delegate cache of Drawables, distinct from the outer class's field of the same name.
			/// </summary>
			static Delegate cb_getSystemClass;
#pragma warning disable 0169
			static Delegate GetGetSystemClassHandler ()
			{
				if (cb_getSystemClass == null)
					cb_getSystemClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSystemClass);
				return cb_getSystemClass;
			}

			/// <summary>
			/// Same callback path as the outer n_GetSystemClass, but resolves the peer as
			/// Drawables.
			/// </summary>
			static IntPtr n_GetSystemClass (IntPtr jnienv, IntPtr native__this)
			{
				global::Mixpanel.Android.MpMetrics.ResourceReader.Drawables __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader.Drawables> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SystemClass);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID of Drawables.getSystemClass, filled on the first read of SystemClass.
			/// </summary>
			static IntPtr id_getSystemClass;
			protected override global::Java.Lang.Class SystemClass {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/class[@name='Drawables']/method[@name='getSystemClass' and count(parameter)=0]"
				[Register ("getSystemClass", "()Ljava/lang/Class;", "GetGetSystemClassHandler")]
				get {
					if (id_getSystemClass == IntPtr.Zero)
						id_getSystemClass = JNIEnv.GetMethodID (class_ref, "getSystemClass", "()Ljava/lang/Class;");
					try {

						// Same split as ResourceReader.Initialize; on the subclass path the method
						// ID is looked up again on every read instead of cached. TransferLocalRef
						// lets GetObject take over and dispose of the local reference the call
						// returns.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_getSystemClass), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSystemClass", "()Ljava/lang/Class;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			static Delegate cb_getLocalClassName_Landroid_content_Context_;
#pragma warning disable 0169
			static Delegate GetGetLocalClassName_Landroid_content_Context_Handler ()
			{
				if (cb_getLocalClassName_Landroid_content_Context_ == null)
					cb_getLocalClassName_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalClassName_Landroid_content_Context_);
				return cb_getLocalClassName_Landroid_content_Context_;
			}

			/// <summary>
			/// Java entry for getLocalClassName on a Drawables peer; argument and result are
			/// converted as in the outer callback.
			/// </summary>
			static IntPtr n_GetLocalClassName_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Mixpanel.Android.MpMetrics.ResourceReader.Drawables __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader.Drawables> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.NewString (__this.GetLocalClassName (p0));
				return __ret;
			}
#pragma warning restore 0169

			static IntPtr id_getLocalClassName_Landroid_content_Context_;
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/class[@name='Ids']"
		[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/ResourceReader$Ids", DoNotGenerateAcw=true)]
		public partial class Ids : global::Mixpanel.Android.MpMetrics.ResourceReader {

			/// <summary>
			/// Handle of the ResourceReader$Ids Java class, kept apart from the outer and Drawables
			/// fields.
			/// </summary>
			static IntPtr java_class_handle;

			static IntPtr id_ctor_Ljava_lang_String_Landroid_content_Context_;

			/// <summary>
			/// Hides the outer class_ref so method lookups in Ids resolve on the Ids Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/mixpanel/android/mpmetrics/ResourceReader$Ids", ref java_class_handle);
				}				
			}

			/// <summary>
			/// Wraps an existing Java Ids object under the ownership rule given by transfer.
			/// </summary>
			protected Ids (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Makes Ids the threshold, so a further managed subclass pins the Ids Java
			/// implementation.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ResourceReader.Ids); }
			}

			static Delegate cb_getSystemClass;
#pragma warning disable 0169
			static Delegate GetGetSystemClassHandler ()
			{
				if (cb_getSystemClass == null)
					cb_getSystemClass = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSystemClass);
				return cb_getSystemClass;
			}

			/// <summary>
			/// Resolves the peer as Ids and returns SystemClass as a new local reference for Java.
			/// </summary>
			static IntPtr n_GetSystemClass (IntPtr jnienv, IntPtr native__this)
			{
				global::Mixpanel.Android.MpMetrics.ResourceReader.Ids __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader.Ids> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SystemClass);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID of Ids.getSystemClass, filled on the first read of SystemClass.
			/// </summary>
			static IntPtr id_getSystemClass;
			protected override global::Java.Lang.Class SystemClass {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/class[@name='Ids']/method[@name='getSystemClass' and count(parameter)=0]"
				[Register ("getSystemClass", "()Ljava/lang/Class;", "GetGetSystemClassHandler")]
				get {
					if (id_getSystemClass == IntPtr.Zero)
						id_getSystemClass = JNIEnv.GetMethodID (class_ref, "getSystemClass", "()Ljava/lang/Class;");
					try {

						// Virtual call for a plain Ids wrapper, nonvirtual on ThresholdClass for a
						// managed subclass; the returned local reference is taken over by
						// GetObject.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_getSystemClass), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSystemClass", "()Ljava/lang/Class;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			static Delegate cb_getLocalClassName_Landroid_content_Context_;
#pragma warning disable 0169
			static Delegate GetGetLocalClassName_Landroid_content_Context_Handler ()
			{
				if (cb_getLocalClassName_Landroid_content_Context_ == null)
					cb_getLocalClassName_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalClassName_Landroid_content_Context_);
				return cb_getLocalClassName_Landroid_content_Context_;
			}

			/// <summary>
			/// Java entry for getLocalClassName on an Ids peer, converting the Context in and the
			/// string out.
			/// </summary>
			static IntPtr n_GetLocalClassName_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Mixpanel.Android.MpMetrics.ResourceReader.Ids __this = global::Java.Lang.Object.GetObject<global::Mixpanel.Android.MpMetrics.ResourceReader.Ids> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.NewString (__this.GetLocalClassName (p0));
				return __ret;
			}
#pragma warning restore 0169

			static IntPtr id_getLocalClassName_Landroid_content_Context_;
		}
		
	}
}
