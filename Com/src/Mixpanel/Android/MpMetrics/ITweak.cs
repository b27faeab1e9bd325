using System;
using Android.Runtime;
using Java.Interop;

namespace Mixpanel.Android.MpMetrics
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='Tweak']"
	[Register ("com/mixpanel/android/mpmetrics/Tweak", "", "Mixpanel.Android.MpMetrics.ITweakInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public interface ITweak : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='Tweak']/method[@name='get' and count(parameter)=0]"
		[Register ("get", "()Ljava/lang/Object;", "GetGetHandler:Mixpanel.Android.MpMetrics.ITweakInvoker, mixpanelBindingQuavorix")]
		Java.Lang.Object Get ();

	}
}
