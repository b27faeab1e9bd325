/*
 * Exposes three lookups of the Java resource reader to managed code: from a resource name to its
 * integer id, whether a name is known, and from an id back to its name. Each method finds its JNI
 * method id once and caches it. It then calls virtually when the object is exactly the bound type
 * and non-virtually through ThresholdClass for a managed subclass. Both string-taking methods
 * build a temporary Java string and delete it afterwards.
 */
using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics {

	// Members that this class's generated handlers call but its generated file lacks, written as the binding generator writes them.
	public abstract partial class ResourceReader : global::Java.Lang.Object, global::Mixpanel.Android.MpMetrics.IResourceIds {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='idFromName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("idFromName", "(Ljava/lang/String;)I", "GetIdFromName_Ljava_lang_String_Handler")]
		public virtual int IdFromName (string p0)
		{
			if (id_idFromName_Ljava_lang_String_ == IntPtr.Zero)
				id_idFromName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "idFromName", "(Ljava/lang/String;)I");
			// This creates a local reference to a Java copy of p0, which the finally block
			// deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A subclass takes the non-virtual branch so that the Java implementation answers
				// instead of the managed override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_idFromName_Ljava_lang_String_, new JValue (native_p0));
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "idFromName", "(Ljava/lang/String;)I"), new JValue (native_p0));
			} finally {
				// This runs even if the Java call throws, so no local reference is left behind
				// from this call. JNI local references are limited in number.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='knownIdName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("knownIdName", "(Ljava/lang/String;)Z", "GetKnownIdName_Ljava_lang_String_Handler")]
		public virtual bool KnownIdName (string p0)
		{
			if (id_knownIdName_Ljava_lang_String_ == IntPtr.Zero)
				id_knownIdName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "knownIdName", "(Ljava/lang/String;)Z");
			// This is the same temporary Java string as in IdFromName, with the same cleanup
			// below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_knownIdName_Ljava_lang_String_, new JValue (native_p0));
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "knownIdName", "(Ljava/lang/String;)Z"), new JValue (native_p0));
			} finally {
				// The delete happens whether the call returns true, returns false or throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceReader']/method[@name='nameForId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("nameForId", "(I)Ljava/lang/String;", "GetNameForId_IHandler")]
		public virtual string NameForId (int p0)
		{
			// The int argument goes straight into JValue. No Java object is created, so the
			// finally block has nothing to delete.
			if (id_nameForId_I == IntPtr.Zero)
				id_nameForId_I = JNIEnv.GetMethodID (class_ref, "nameForId", "(I)Ljava/lang/String;");
			try {
				// GetString turns the returned Java string into a .NET string and releases its
				// local reference.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_nameForId_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "nameForId", "(I)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
