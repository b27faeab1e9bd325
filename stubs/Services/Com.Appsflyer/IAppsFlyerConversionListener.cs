// Stand-in for the AppsFlyer Android SDK binding's Com.Appsflyer.IAppsFlyerConversionListener.
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Appsflyer
{
    /// <summary>Told the install's attribution (organic or the campaign it came from).</summary>
    public interface IAppsFlyerConversionListener : IJavaObject
    {
        void OnAppOpenAttribution(IDictionary<string, string> attributionData);

        void OnAttributionFailure(string errorMessage);

        void OnInstallConversionDataLoaded(IDictionary<string, string> conversionData);

        void OnInstallConversionFailure(string errorMessage);
    }
}
