/*
 * Lets managed code construct and subclass the Java DefaultSSLWebSocketServerFactory, which is
 * built from an SSLContext and optionally an ExecutorService. Exec and Sslcontext read and write
 * the Java object's protected instance fields directly through cached field IDs, so subclasses see
 * the same context and executor the Java side holds. Both constructors create the Java object
 * through JNI. Each chooses between the bound class and a managed subclass's own Java type. A
 * static callback pair lets Java route wrapChannel calls to the managed WrapChannel method.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Server
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultSSLWebSocketServerFactory']"
	[global::Android.Runtime.Register("com/mixpanel/android/java_websocket/server/DefaultSSLWebSocketServerFactory", DoNotGenerateAcw=true)]
	public partial class DefaultSSLWebSocketServerFactory : global::Java.Lang.Object {

		/// <summary>
		/// Instance field ID for exec. It is static, so all instances share it, and whichever
		/// accessor runs first fills it.
		/// </summary>
		static IntPtr exec_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultSSLWebSocketServerFactory']/field[@name='exec']"
		[Register ("exec")]
		protected global::Java.Util.Concurrent.IExecutorService Exec {
			get {
				if (exec_jfieldId == IntPtr.Zero)
					exec_jfieldId = JNIEnv.GetFieldID (class_ref, "exec", "Ljava/util/concurrent/ExecutorService;");
				// GetObjectField reads from this object's Handle, so each instance sees its own
				// executor. The local reference passes to the wrapper.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, exec_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutorService> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (exec_jfieldId == IntPtr.Zero)
					exec_jfieldId = JNIEnv.GetFieldID (class_ref, "exec", "Ljava/util/concurrent/ExecutorService;");
				// Converts value to a temporary local reference. The Java field keeps the object
				// after SetField, so the local reference is deleted in finally, even if SetField
				// throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, exec_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Field ID for sslcontext, filled lazily by whichever accessor of Sslcontext runs first.
		/// </summary>
		static IntPtr sslcontext_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultSSLWebSocketServerFactory']/field[@name='sslcontext']"
		[Register ("sslcontext")]
		protected global::Javax.Net.Ssl.SSLContext Sslcontext {
			get {
				if (sslcontext_jfieldId == IntPtr.Zero)
					sslcontext_jfieldId = JNIEnv.GetFieldID (class_ref, "sslcontext", "Ljavax/net/ssl/SSLContext;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, sslcontext_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.SSLContext> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sslcontext_jfieldId == IntPtr.Zero)
					sslcontext_jfieldId = JNIEnv.GetFieldID (class_ref, "sslcontext", "Ljavax/net/ssl/SSLContext;");
				// Follows the same local-reference handling as the Exec setter.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sslcontext_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Constructor method ID for the (SSLContext) signature, looked up once against class_ref.
		/// </summary>
		static IntPtr id_ctor_Ljavax_net_ssl_SSLContext_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultSSLWebSocketServerFactory']/constructor[@name='DefaultSSLWebSocketServerFactory' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.SSLContext']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/net/ssl/SSLContext;)V", "")]
		public DefaultSSLWebSocketServerFactory (global::Javax.Net.Ssl.SSLContext p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java object already exists, as when Java created it and
			// this managed peer is being attached. In that case no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass is created from its own Java type, chosen by GetType() and
				// the constructor signature. Otherwise the bound Java class is built with the
				// cached constructor ID. For example, new DefaultSSLWebSocketServerFactory(ctx)
				// takes the second path, while a subclass such as MyFactory takes the first.
				if (GetType () != typeof (DefaultSSLWebSocketServerFactory)) {
					// SetHandle runs before FinishCreateInstance, so this instance already owns
					// the new Java object when the Java constructor runs. Callbacks made during
					// construction can then reach it.
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljavax/net/ssl/SSLContext;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljavax/net/ssl/SSLContext;)V", new JValue (p0));
					return;
				}

				if (id_ctor_Ljavax_net_ssl_SSLContext_ == IntPtr.Zero)
					id_ctor_Ljavax_net_ssl_SSLContext_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljavax/net/ssl/SSLContext;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljavax_net_ssl_SSLContext_, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljavax_net_ssl_SSLContext_, new JValue (p0));
			} finally {
			}
		}

		/// <summary>
		/// Constructor method ID for the two-argument (SSLContext, ExecutorService) signature.
		/// </summary>
		static IntPtr id_ctor_Ljavax_net_ssl_SSLContext_Ljava_util_concurrent_ExecutorService_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultSSLWebSocketServerFactory']/constructor[@name='DefaultSSLWebSocketServerFactory' and count(parameter)=2 and parameter[1][@type='javax.net.ssl.SSLContext'] and parameter[2][@type='java.util.concurrent.ExecutorService']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/net/ssl/SSLContext;Ljava/util/concurrent/ExecutorService;)V", "")]
		public DefaultSSLWebSocketServerFactory (global::Javax.Net.Ssl.SSLContext p0, global::Java.Util.Concurrent.IExecutorService p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses the same two-path creation as the one-argument constructor, with p1 passed
				// as the second constructor argument.
				if (GetType () != typeof (DefaultSSLWebSocketServerFactory)) {
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljavax/net/ssl/SSLContext;Ljava/util/concurrent/ExecutorService;)V", new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljavax/net/ssl/SSLContext;Ljava/util/concurrent/ExecutorService;)V", new JValue (p0), new JValue (p1));
					return;
				}

				if (id_ctor_Ljavax_net_ssl_SSLContext_Ljava_util_concurrent_ExecutorService_ == IntPtr.Zero)
					id_ctor_Ljavax_net_ssl_SSLContext_Ljava_util_concurrent_ExecutorService_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljavax/net/ssl/SSLContext;Ljava/util/concurrent/ExecutorService;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljavax_net_ssl_SSLContext_Ljava_util_concurrent_ExecutorService_, new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljavax_net_ssl_SSLContext_Ljava_util_concurrent_ExecutorService_, new JValue (p0), new JValue (p1));
			} finally {
			}
		}

		/// <summary>
		/// Filled by FindClass on the first use of class_ref, then reused by every field,
		/// constructor and callback lookup in this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/server/DefaultSSLWebSocketServerFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one.
		/// </summary>
		protected DefaultSSLWebSocketServerFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Tells the base class which Java class and managed type this binding represents.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DefaultSSLWebSocketServerFactory); }
		}

		/// <summary>
		/// Cached delegate for Java's wrapChannel callback. It is kept static so it stays reachable
		/// while Java holds the native function pointer.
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
		/// Java enters here with the factory, the socket channel and the selection key as JNI
		/// references. All three are wrapped with DoNotTransfer because the calling frame owns
		/// them. The WrapChannel result goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_WrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Mixpanel.Android.Java_websocket.Server.DefaultSSLWebSocketServerFactory __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Server.DefaultSSLWebSocketServerFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.Channels.SocketChannel p0 = global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SocketChannel> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.Channels.SelectionKey p1 = global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SelectionKey> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WrapChannel (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_;

	}
}
