// Stand-in for the AdColony ads SDK (an ad service): a shown ad opens, grants its reward and closes.
using System;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType { AdColonyOrientationPortrait, AdColonyOrientationLandscape, AdColonyOrientationAll }

	public class AppOptions
	{
		public AdOrientationType AdOrientation;
		public string UserId;
	}

	public class InterstitialAd
	{
		public string ZoneId;
	}

	public static class Ads
	{
		public static event Action<InterstitialAd> OnRequestInterstitial, OnOpened, OnClosed;
		public static event Action<string, bool, string, int> OnRewardGranted;

		public static void Configure(string appId, AppOptions options, string[] zoneIds) { }

		public static void RequestInterstitialAd(string zoneId)
		{
			Engine.Later(() => { if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId }); });
		}

		public static void ShowAd(InterstitialAd ad)
		{
			Engine.Later(() => {
				if (OnOpened != null) OnOpened(ad);
				// Every shown ad here grants a fixed 500 "clicks", whereas the real SDK reports
				// the zone's configured reward.
				if (OnRewardGranted != null) OnRewardGranted(ad.ZoneId, true, "clicks", 500);
				if (OnClosed != null) OnClosed(ad);
			});
		}
	}
}
