using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	internal partial class ICloseFrameInvoker {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='CloseFrame']/method[@name='append' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public void Append (global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0)
		{
			if (id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == IntPtr.Zero)
				id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNIEnv.GetMethodID (class_ref, "append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V");
			JNIEnv.CallVoidMethod (Handle, id_append_Lcom_mixpanel_android_java_websocket_framing_Framedata_, new JValue (p0));
		}
	}
}
