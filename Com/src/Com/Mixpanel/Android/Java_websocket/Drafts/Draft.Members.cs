/*
 * Gives the abstract Draft binding managed CheckAlloc and ContinuousFrame members, each forwarding
 * to the Java method of the same name over JNI. Each resolves its method ID once and keeps it in
 * its id_ field. It then makes a virtual or a nonvirtual Java call, depending on whether the
 * runtime type is exactly ThresholdType, and turns the result into an int or a managed list.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	public abstract partial class Draft : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='checkAlloc' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("checkAlloc", "(I)I", "GetCheckAlloc_IHandler")]
		public virtual int CheckAlloc (int p0)
		{
			// Zero means not yet resolved. "(I)I" picks the overload that takes one int and
			// returns an int.
			if (id_checkAlloc_I == IntPtr.Zero)
				id_checkAlloc_I = JNIEnv.GetMethodID (class_ref, "checkAlloc", "(I)I");
			try {
				// A plain Draft gets a virtual call, so any Java override runs. A managed subclass
				// gets a nonvirtual call on ThresholdClass, which reaches the Java body directly,
				// so a managed override that calls base does not loop back into itself. That
				// branch looks up its ID on every call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_checkAlloc_I, new JValue (p0));
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "checkAlloc", "(I)I"), new JValue (p0));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft']/method[@name='continuousFrame' and count(parameter)=3 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata.Opcode'] and parameter[2][@type='java.nio.ByteBuffer'] and parameter[3][@type='boolean']]"
		[Register ("continuousFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)Ljava/util/List;", "GetContinuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_ZHandler")]
		public virtual global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> ContinuousFrame (global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode p0, global::Java.Nio.ByteBuffer p1, bool p2)
		{
			if (id_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z == IntPtr.Zero)
				id_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z = JNIEnv.GetMethodID (class_ref, "continuousFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)Ljava/util/List;");
			try {
				// TransferLocalRef hands the returned local reference to the JavaList wrapper, so
				// it is not freed here.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_continuousFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z, new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "continuousFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)Ljava/util/List;"), new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
