/*
 * Exposes the constants of the nested Java enum Framedata$Opcode to managed code as
 * FramedataOpcode objects. Each static property looks up its Java static field ID once against
 * class_ref, then reads the field again on every call and wraps the reference it gets back.
 * Because of this, two reads can hand back separate wrapper objects for the same Java constant.
 * Values calls the Java values() method and converts the returned array into a managed array.
 * Every field and method lookup goes through class_ref, which resolves the Java class on first use
 * and caches it in java_class_handle.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']"
	[global::Android.Runtime.Register("com/mixpanel/android/java_websocket/framing/Framedata$Opcode", DoNotGenerateAcw=true)]
	public sealed class FramedataOpcode : global::Java.Lang.Enum
	{

		/// <summary>
		/// Cached static field ID for BINARY. Zero means it has not been looked up yet, so the
		/// getter fetches it on first use and reuses it afterwards.
		/// </summary>
		static IntPtr BINARY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='BINARY']"
		[Register ("BINARY")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Binary {
			get {
				if (BINARY_jfieldId == IntPtr.Zero)
					BINARY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BINARY", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				// Only the field ID is cached, not the constant, so each call crosses into Java to
				// read the field.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BINARY_jfieldId);
				// TransferLocalRef hands the local reference returned by GetStaticObjectField to
				// the wrapper. That is why no DeleteLocalRef appears here.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Uses the same lazy-ID pattern as BINARY. The JNI type signature must match the Java
		/// field's declared type exactly, or GetStaticFieldID fails.
		/// </summary>
		static IntPtr CLOSING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='CLOSING']"
		[Register ("CLOSING")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Closing {
			get {
				if (CLOSING_jfieldId == IntPtr.Zero)
					CLOSING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLOSING", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CLOSING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The field name string decides which constant is read, not the property name: Continuous
		/// reads the Java field CONTINUOUS.
		/// </summary>
		static IntPtr CONTINUOUS_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='CONTINUOUS']"
		[Register ("CONTINUOUS")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Continuous {
			get {
				if (CONTINUOUS_jfieldId == IntPtr.Zero)
					CONTINUOUS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CONTINUOUS", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CONTINUOUS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr PING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='PING']"
		[Register ("PING")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Ping {
			get {
				if (PING_jfieldId == IntPtr.Zero)
					PING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PING", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr PONG_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='PONG']"
		[Register ("PONG")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Pong {
			get {
				if (PONG_jfieldId == IntPtr.Zero)
					PONG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PONG", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PONG_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr TEXT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/field[@name='TEXT']"
		[Register ("TEXT")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode Text {
			get {
				if (TEXT_jfieldId == IntPtr.Zero)
					TEXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEXT", "Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEXT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps an existing Java reference, for example one returned by a JNI call. The transfer
		/// argument says whether this wrapper takes over that reference.
		/// </summary>
		internal FramedataOpcode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Because java_class_handle is passed by ref, FindClass fills it on the first call and
		/// returns the cached handle on later calls. This lets every getter here use class_ref
		/// freely.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mixpanel/android/java_websocket/framing/Framedata$Opcode", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which managed type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FramedataOpcode); }
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		/// <summary>
		/// Cached static method ID for values(), filled on the first call to Values.
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket.framing']/class[@name='Framedata$Opcode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;", "")]
		public static global::Com.Mixpanel.Android.Java_websocket.Framing.FramedataOpcode[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;");
			try {
				// CallStaticObjectMethod returns a local reference to a Java array. GetArray
				// builds a managed FramedataOpcode[] from it and, with TransferLocalRef, releases
				// that reference. Java's enum values() returns a fresh array each time, so
				// changing the result does not affect later calls.
				return (FramedataOpcode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (FramedataOpcode));
			} finally {
			}
		}

	}
}
