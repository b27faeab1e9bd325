/*
 * Maps a Java websocket close frame onto a C# interface that declares two read-only properties,
 * each forwarding to a Java getter resolved through the registered invoker type.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='CloseFrame']"
	[Register ("com/mixpanel/android/java_websocket/framing/CloseFrame", "", "Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker")]
	public interface ICloseFrame : global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='CloseFrame']/method[@name='getCloseCode' and count(parameter)=0]"
		int CloseCode {
			[Register ("getCloseCode", "()I", "GetGetCloseCodeHandler:Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker, mixpanelBindingQuavorix")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/interface[@name='CloseFrame']/method[@name='getMessage' and count(parameter)=0]"
		string Message {
			// The signature ()Ljava/lang/String; marks a Java method that takes no arguments and
			// returns a string reference, which appears here as a C# string.
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler:Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker, mixpanelBindingQuavorix")]
			get;
		}

	}
}
