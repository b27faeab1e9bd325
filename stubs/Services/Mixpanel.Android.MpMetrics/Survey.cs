// Stand-in for the mixpanel-android binding's Mixpanel.Android.MpMetrics.Survey: type only, no Mixpanel here.
using System;
using Android.Runtime;

namespace Mixpanel.Android.MpMetrics
{
    /// <summary>A Mixpanel in-app survey, as ISurveyCallbacks receives it.</summary>
    [Register("com/mixpanel/android/mpmetrics/Survey", DoNotGenerateAcw = true)]
    public partial class Survey : Java.Lang.Object
    {
        public Survey(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
