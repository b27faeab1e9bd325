using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']"
	[Register ("com/mixpanel/android/java_websocket/framing/Framedata", "", "Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker")]
	public interface IFramedata : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='append' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
		void Append (global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='isFin' and count(parameter)=0]"
		bool IsFin {
			// Java names boolean getters "isFin", not "getFin", so the registered name must keep
			// the "is" prefix or the JNI method lookup fails at runtime.
			[Register ("isFin", "()Z", "GetIsFinHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getOpcode' and count(parameter)=0]"
		global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Opcode {
			// The "$" in the signature marks Opcode as a nested Java type inside Framedata;
			// renaming the bound enum FramedataOpcode does not change this string.
			[Register ("getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;", "GetGetOpcodeHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getPayloadData' and count(parameter)=0]"
		global::Java.Nio.ByteBuffer PayloadData {
			// The ByteBuffer comes back as a wrapper over the Java object, so reads share the Java
			// buffer's position and limit.
			[Register ("getPayloadData", "()Ljava/nio/ByteBuffer;", "GetGetPayloadDataHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='Framedata']/method[@name='getTransfereMasked' and count(parameter)=0]"
		bool TransfereMasked {
			// The "Transfere" spelling must match the Java method exactly, since lookup is by this
			// registered name.
			[Register ("getTransfereMasked", "()Z", "GetGetTransfereMaskedHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, mixpanelBindingQuavorix")]
			get;
		}

	}

}
