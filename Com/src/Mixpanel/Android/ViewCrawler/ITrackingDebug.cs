using System;
using Android.Runtime;

namespace Mixpanel.Android.ViewCrawler
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.viewcrawler']/interface[@name='TrackingDebug']"
	[Register ("com/mixpanel/android/viewcrawler/TrackingDebug", "", "Mixpanel.Android.ViewCrawler.ITrackingDebugInvoker")]
	public interface ITrackingDebug : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.viewcrawler']/interface[@name='TrackingDebug']/method[@name='reportTrack' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("reportTrack", "(Ljava/lang/String;)V", "GetReportTrack_Ljava_lang_String_Handler:Mixpanel.Android.ViewCrawler.ITrackingDebugInvoker, mixpanelBindingQuavorix")]
		void ReportTrack (string p0);

	}
}
