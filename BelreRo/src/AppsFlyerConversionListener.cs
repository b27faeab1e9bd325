/*
 * Turns install-attribution callbacks into analytics super properties and an install event. Only
 * the install-conversion-data callback acts; the other callbacks ignore their input. For a
 * non-organic status it registers the reported media source and campaign. For an organic status it
 * registers "Organic" for both. In either case it tracks "App Install" when the database reports
 * first use of the app.
 */
using Mixpanel.Android.MpMetrics;
using Zaltenex.Data;
using System;
using System.Collections.Generic;

using Android.Content;

using Com.Appsflyer;

using Java.Lang;

namespace BelreRo
{
	public class AppsFlyerConversionListener : Java.Lang.Object, IAppsFlyerConversionListener
	{
		/// <summary>
		/// When null, incoming conversion data is dropped without being recorded.
		/// </summary>
		MixpanelAPI mixpanelInstance;
		Context context;

		public AppsFlyerConversionListener(Context context, MixpanelAPI mixpanelInstance) {
			this.context = context;  
			this.mixpanelInstance = mixpanelInstance;
		}


		#region IAppsFlyerConversionListener implementation

		public void OnAppOpenAttribution(IDictionary<string, string> dic)
		{
		}


		public void OnAttributionFailure(string error)
		{
		}


		public void OnInstallConversionFailure(string error)
		{
		}


		/// <summary>
		/// Status values are compared exactly and case-sensitively. A missing "af_status" key or
		/// any other status registers nothing and tracks nothing.
		/// </summary>
		public void OnInstallConversionDataLoaded(IDictionary<string, string> installData)
		{
			if (mixpanelInstance == null) {
				return;
			}

			if (installData.ContainsKey ("af_status")) {
				string af_status = installData ["af_status"];

				if (af_status.Equals ("Non-organic")) {
					// non-organic attribution, meaning these install conversion parameters
					// are associated with an install that was the result of an ad interaction.
					// mediaSource: the source channel (facebook, twitter, instagram etc.)
					// campaign: campaign name

					string mediaSource = string.Empty;
					// Missing keys leave empty strings, so both super properties are still
					// registered; for example, a non-organic install with no campaign key gets
					// campaign "".
					string campaign = string.Empty;

					if (installData.ContainsKey ("media_source")) {
						mediaSource = installData ["media_source"];
					}

					if (installData.ContainsKey ("campaign")) {
						campaign = installData ["campaign"];
					}

					IDictionary<string, Java.Lang.Object> superProperties = new Dictionary<string, Java.Lang.Object> ();
					superProperties.Add (new KeyValuePair<string, Java.Lang.Object> ("media_source", mediaSource));
					superProperties.Add (new KeyValuePair<string, Java.Lang.Object> ("campaign", campaign));
					mixpanelInstance.RegisterSuperPropertiesMap (superProperties);

					// Registering the super properties before tracking lets the install event
					// carry them.
					if (DataBaseManager.IsFirstTimeUsingApp()) {
						mixpanelInstance.Track("App Install");
					}
				} 
				else if (af_status.Equals ("Organic")) {
					IDictionary<string, Java.Lang.Object> superProperties = new Dictionary<string, Java.Lang.Object> ();
					superProperties.Add (new KeyValuePair<string, Java.Lang.Object> ("media_source", "Organic"));
					superProperties.Add (new KeyValuePair<string, Java.Lang.Object> ("campaign", "Organic"));
					mixpanelInstance.RegisterSuperPropertiesMap (superProperties);

					if (DataBaseManager.IsFirstTimeUsingApp()) {
						mixpanelInstance.Track("App Install");
					}
				}
			}
		}


		#endregion IAppsFlyerConversionListener implementation
	}
}
