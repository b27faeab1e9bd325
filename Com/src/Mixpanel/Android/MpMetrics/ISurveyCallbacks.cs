using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SurveyCallbacks']"
	[Register ("com/mixpanel/android/mpmetrics/SurveyCallbacks", "", "Mixpanel.Android.MpMetrics.ISurveyCallbacksInvoker")]
	[global::System.Obsolete ("This class is obsoleted in this android platform")]
	public interface ISurveyCallbacks : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SurveyCallbacks']/method[@name='foundSurvey' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.mpmetrics.Survey']]"
		[Register ("foundSurvey", "(Lcom/mixpanel/android/mpmetrics/Survey;)V", "GetFoundSurvey_Lcom_mixpanel_android_mpmetrics_Survey_Handler:Mixpanel.Android.MpMetrics.ISurveyCallbacksInvoker, mixpanelBindingQuavorix")]
		[global::System.Obsolete ("deprecated")]
		void FoundSurvey (global::Mixpanel.Android.MpMetrics.Survey p0);

	}
}
