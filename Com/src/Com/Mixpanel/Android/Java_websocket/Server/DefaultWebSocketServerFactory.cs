/*
 * Lets managed code create and subclass the Java DefaultWebSocketServerFactory through its
 * no-argument constructor. The constructor either attaches to a Java object that already exists or
 * creates one, using a managed subclass's own Java type or the bound class. The static handler and
 * n_WrapChannel let Java call the managed WrapChannel method with a socket channel and a selection
 * key, and receive the result as a JNI reference.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Server
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultWebSocketServerFactory']"
	[global::Android.Runtime.Register("com/mixpanel/android/java_websocket/server/DefaultWebSocketServerFactory", DoNotGenerateAcw=true)]
	public partial class DefaultWebSocketServerFactory : global::Java.Lang.Object {
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultWebSocketServerFactory']/constructor[@name='DefaultWebSocketServerFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public DefaultWebSocketServerFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is nonzero when the Java object came first and this managed peer is being
			// attached to it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Subclasses are created through their own Java type, so calls made on the Java
				// object reach the managed subclass. The base type uses the cached ()V constructor
				// ID.
				if (GetType () != typeof (DefaultWebSocketServerFactory)) {
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// Handle is set before the Java constructor runs, so callbacks made during
				// construction find this instance.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class once, caches it in java_class_handle, and serves every later
		/// lookup from that cache.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/server/DefaultWebSocketServerFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one.
		/// </summary>
		protected DefaultWebSocketServerFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DefaultWebSocketServerFactory); }
		}

		/// <summary>
		/// Kept static so the callback delegate stays reachable while Java may call it.
		/// </summary>
		static Delegate cb_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_;
#pragma warning disable 0169
		static Delegate GetWrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_Handler ()
		{
			if (cb_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ == null)
				cb_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_WrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_);
			return cb_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_;
		}

		/// <summary>
		/// The channel and the key are wrapped without taking ownership. The WrapChannel result is
		/// returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_WrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mixpanel.Android.Java_websocket.Server.DefaultWebSocketServerFactory __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Server.DefaultWebSocketServerFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.Channels.SocketChannel p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SocketChannel> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.Channels.SelectionKey p1 = global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SelectionKey> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WrapChannel (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_;

	}
}
