/*
 * Forwards calls from managed code to the Java object behind Handle that implements the websocket
 * frame builder interface. These calls set a frame's payload, flags and opcode, or append another
 * frame. Each method looks up its JNI method id the first time it runs, keeps it in a field and
 * reuses it on later calls. Every call is made virtually on Handle with no subclass check, so
 * whichever Java class implements the interface supplies the behaviour.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	internal partial class IFrameBuilderInvoker {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='FrameBuilder']/method[@name='append' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public void Append (global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0)
		{
			// IntPtr.Zero means the id has not been looked up yet, and the lookup fails if the
			// Java class has no method with exactly this name and signature.
			if (id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == IntPtr.Zero)
				id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNIEnv.GetMethodID (class_ref, "append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V");
			// JValue carries the Java handle of p0, and the void Java method gives nothing back to
			// the caller.
			JNIEnv.CallVoidMethod (Handle, id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_, new JValue (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='FrameBuilder']/method[@name='setFin' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setFin", "(Z)V", "GetSetFin_ZHandler")]
		public void SetFin (bool p0)
		{
			// This is the same lazy lookup with the signature (Z)V, which takes one boolean and
			// returns void.
			if (id_setFin_Z == IntPtr.Zero)
				id_setFin_Z = JNIEnv.GetMethodID (class_ref, "setFin", "(Z)V");
			// The C# bool reaches Java as a boolean inside JValue.
			JNIEnv.CallVoidMethod (Handle, id_setFin_Z, new JValue (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='FrameBuilder']/method[@name='setOptcode' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata.Opcode']]"
		[Register ("setOptcode", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;)V", "GetSetOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Handler")]
		public void SetOptcode (global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode p0)
		{
			// The signature names the nested Java type Framedata$Opcode, which FramedataOpcode
			// wraps on the managed side.
			if (id_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_ == IntPtr.Zero)
				id_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_ = JNIEnv.GetMethodID (class_ref, "setOptcode", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;)V");
			// p0 goes across as a Java object handle, not as a number.
			JNIEnv.CallVoidMethod (Handle, id_setOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_, new JValue (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='FrameBuilder']/method[@name='setPayload' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
		[Register ("setPayload", "(Ljava/nio/ByteBuffer;)V", "GetSetPayload_Ljava_nio_ByteBuffer_Handler")]
		public void SetPayload (global::Java.Nio.ByteBuffer p0)
		{
			// The id is found once here, and later calls reuse it.
			if (id_setPayload_Ljava_nio_ByteBuffer_ == IntPtr.Zero)
				id_setPayload_Ljava_nio_ByteBuffer_ = JNIEnv.GetMethodID (class_ref, "setPayload", "(Ljava/nio/ByteBuffer;)V");
			// The buffer's Java handle is passed, so the Java side receives the same ByteBuffer
			// object.
			JNIEnv.CallVoidMethod (Handle, id_setPayload_Ljava_nio_ByteBuffer_, new JValue (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='FrameBuilder']/method[@name='setTransferemasked' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTransferemasked", "(Z)V", "GetSetTransferemasked_ZHandler")]
		public void SetTransferemasked (bool p0)
		{
			// The lookup succeeds only with the exact Java name setTransferemasked as spelt in the
			// signature.
			if (id_setTransferemasked_Z == IntPtr.Zero)
				id_setTransferemasked_Z = JNIEnv.GetMethodID (class_ref, "setTransferemasked", "(Z)V");
			// As in SetFin, the bool travels through JValue.
			JNIEnv.CallVoidMethod (Handle, id_setTransferemasked_Z, new JValue (p0));
		}
	}
}
