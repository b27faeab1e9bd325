/*
 * Overrides Draft's CreateBinaryFrame, both CreateFrames overloads and TranslateFrame for
 * Draft_10, and adds TranslateSingleFrame, all forwarding to the Java methods of the same name
 * over JNI. Each method resolves its ID on class_ref once and keeps it in an id_ field. When the
 * object is exactly Draft_10 it calls virtually; when it is a managed subclass it calls
 * nonvirtually on ThresholdClass. Results come back as a ByteBuffer, a single IFramedata or an
 * IList of IFramedata, and the wrapper takes over the local reference.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Drafts {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	public partial class Draft_10 : Draft {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='createBinaryFrame' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[Register ("createBinaryFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;", "GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public override global::Java.Nio.ByteBuffer CreateBinaryFrame (global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata p0)
		{
			// The ID is looked up on Draft_10's own class_ref, whereas DraftInvoker uses Draft's.
			// Later virtual calls reuse the stored value.
			if (id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == IntPtr.Zero)
				id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNIEnv.GetMethodID (class_ref, "createBinaryFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;");
			try {
				// A managed subclass of Draft_10 takes the else branch. Calling the Java body
				// nonvirtually keeps a base.CreateBinaryFrame call in that subclass from bouncing
				// back into its managed override through the registered handler.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (JNIEnv.CallObjectMethod (Handle, id_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createBinaryFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='createFrames' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("createFrames", "(Ljava/lang/String;Z)Ljava/util/List;", "GetCreateFrames_Ljava_lang_String_ZHandler")]
		public override global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames (string p0, bool p1)
		{
			// The String overload of createFrames is matched by its "(Ljava/lang/String;Z)"
			// parameters. An ID found with a different signature would name the other overload.
			if (id_createFrames_Ljava_lang_String_Z == IntPtr.Zero)
				id_createFrames_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "createFrames", "(Ljava/lang/String;Z)Ljava/util/List;");
			// The Java string is created before the try, so the finally frees it whichever branch
			// runs.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Both branches pass the same Java string handle and boolean; only the dispatch
				// differs.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_createFrames_Ljava_lang_String_Z, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createFrames", "(Ljava/lang/String;Z)Ljava/util/List;"), new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			} finally {
				// This frees the string's local reference even when the Java call throws. The
				// returned list needs no freeing here, since TransferLocalRef gave it to the
				// wrapper.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='createFrames' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='boolean']]"
		[Register ("createFrames", "(Ljava/nio/ByteBuffer;Z)Ljava/util/List;", "GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler")]
		public override global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames (global::Java.Nio.ByteBuffer p0, bool p1)
		{
			// This overload differs from the String one only by its first parameter type, so it
			// keeps its own id_ field.
			if (id_createFrames_Ljava_nio_ByteBuffer_Z == IntPtr.Zero)
				id_createFrames_Ljava_nio_ByteBuffer_Z = JNIEnv.GetMethodID (class_ref, "createFrames", "(Ljava/nio/ByteBuffer;Z)Ljava/util/List;");
			try {
				// The ByteBuffer goes to Java as its handle, so no conversion or cleanup is
				// needed, unlike the String overload.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_createFrames_Ljava_nio_ByteBuffer_Z, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createFrames", "(Ljava/nio/ByteBuffer;Z)Ljava/util/List;"), new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='translateFrame' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
		[Register ("translateFrame", "(Ljava/nio/ByteBuffer;)Ljava/util/List;", "GetTranslateFrame_Ljava_nio_ByteBuffer_Handler")]
		public override global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> TranslateFrame (global::Java.Nio.ByteBuffer p0)
		{
			if (id_translateFrame_Ljava_nio_ByteBuffer_ == IntPtr.Zero)
				id_translateFrame_Ljava_nio_ByteBuffer_ = JNIEnv.GetMethodID (class_ref, "translateFrame", "(Ljava/nio/ByteBuffer;)Ljava/util/List;");
			try {
				// The Java list returned by translateFrame becomes an IList of IFramedata that
				// owns the local reference.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_translateFrame_Ljava_nio_ByteBuffer_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "translateFrame", "(Ljava/nio/ByteBuffer;)Ljava/util/List;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.drafts']/class[@name='Draft_10']/method[@name='translateSingleFrame' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
		[Register ("translateSingleFrame", "(Ljava/nio/ByteBuffer;)Lcom/mixpanel/android/java_websocket/framing/Framedata;", "GetTranslateSingleFrame_Ljava_nio_ByteBuffer_Handler")]
		public virtual global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata TranslateSingleFrame (global::Java.Nio.ByteBuffer p0)
		{
			// This is a new virtual member, not an override. Its signature returns one Framedata
			// object instead of a java.util.List.
			if (id_translateSingleFrame_Ljava_nio_ByteBuffer_ == IntPtr.Zero)
				id_translateSingleFrame_Ljava_nio_ByteBuffer_ = JNIEnv.GetMethodID (class_ref, "translateSingleFrame", "(Ljava/nio/ByteBuffer;)Lcom/mixpanel/android/java_websocket/framing/Framedata;");
			try {
				// GetObject wraps the single returned Framedata as IFramedata and, through
				// TransferLocalRef, takes over its local reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (JNIEnv.CallObjectMethod (Handle, id_translateSingleFrame_Ljava_nio_ByteBuffer_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "translateSingleFrame", "(Ljava/nio/ByteBuffer;)Lcom/mixpanel/android/java_websocket/framing/Framedata;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
