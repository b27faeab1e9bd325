using Android.Runtime;

namespace Mixpanel.Android.MpMetrics
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SuperPropertyUpdate']"
	[Register ("com/mixpanel/android/mpmetrics/SuperPropertyUpdate", "", "Mixpanel.Android.MpMetrics.ISuperPropertyUpdateInvoker")]
	public interface ISuperPropertyUpdate : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SuperPropertyUpdate']/method[@name='update' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("update", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "GetUpdate_Lorg_json_JSONObject_Handler:Mixpanel.Android.MpMetrics.ISuperPropertyUpdateInvoker, mixpanelBindingQuavorix")]
		global::Org.Json.JSONObject Update (global::Org.Json.JSONObject p0);

	}
}
