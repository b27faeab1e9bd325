using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='ResourceIds']"
	[Register ("com/mixpanel/android/mpmetrics/ResourceIds", "", "Mixpanel.Android.MpMetrics.IResourceIdsInvoker")]
	public interface IResourceIds : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='ResourceIds']/method[@name='idFromName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("idFromName", "(Ljava/lang/String;)I", "GetIdFromName_Ljava_lang_String_Handler:Mixpanel.Android.MpMetrics.IResourceIdsInvoker, mixpanelBindingQuavorix")]
		int IdFromName (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='ResourceIds']/method[@name='knownIdName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("knownIdName", "(Ljava/lang/String;)Z", "GetKnownIdName_Ljava_lang_String_Handler:Mixpanel.Android.MpMetrics.IResourceIdsInvoker, mixpanelBindingQuavorix")]
		bool KnownIdName (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='ResourceIds']/method[@name='nameForId' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("nameForId", "(I)Ljava/lang/String;", "GetNameForId_IHandler:Mixpanel.Android.MpMetrics.IResourceIdsInvoker, mixpanelBindingQuavorix")]
		string NameForId (int p0);

	}
}
