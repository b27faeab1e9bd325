/*
 * Lets managed code call the Java default server factory's wrapChannel with a socket channel and
 * its selection key, getting a socket channel back. The method id is looked up once and cached.
 * Each call then goes virtual for the exact bound type and non-virtual through ThresholdClass for
 * a managed subclass. The returned Java object is wrapped as a managed SocketChannel.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Server {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	public partial class DefaultWebSocketServerFactory : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.server']/class[@name='DefaultWebSocketServerFactory']/method[@name='wrapChannel' and count(parameter)=2 and parameter[1][@type='java.nio.channels.SocketChannel'] and parameter[2][@type='java.nio.channels.SelectionKey']]"
		[Register ("wrapChannel", "(Ljava/nio/channels/SocketChannel;Ljava/nio/channels/SelectionKey;)Ljava/nio/channels/SocketChannel;", "GetWrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_Handler")]
		public virtual global::Java.Nio.Channels.SocketChannel WrapChannel (global::Java.Nio.Channels.SocketChannel p0, global::Java.Nio.Channels.SelectionKey p1)
		{
			// A zero id means no lookup has happened yet, and this signature returns SocketChannel
			// rather than ByteChannel.
			if (id_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ == IntPtr.Zero)
				id_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_ = JNIEnv.GetMethodID (class_ref, "wrapChannel", "(Ljava/nio/channels/SocketChannel;Ljava/nio/channels/SelectionKey;)Ljava/nio/channels/SocketChannel;");
			try {
				// A subclass uses the non-virtual call so that a base call from its override does
				// not loop back into itself through Java. In both branches GetObject takes
				// ownership of the returned local reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SocketChannel> (JNIEnv.CallObjectMethod (Handle, id_wrapChannel_Ljava_nio_channels_SocketChannel_Ljava_nio_channels_SelectionKey_, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Nio.Channels.SocketChannel> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "wrapChannel", "(Ljava/nio/channels/SocketChannel;Ljava/nio/channels/SelectionKey;)Ljava/nio/channels/SocketChannel;"), new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
