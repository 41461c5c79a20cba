// Stand-in for the Google Mobile Ads SDK (an ad service): ads load at once, videos are watched to the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class BannerView
	{
		/// <summary>The banner now on the screen.</summary>
		public static BannerView shown;
		/// <summary>Only a test sets it: every load fails.</summary>
		public static bool failLoads;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() => {
				if (failLoads) { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" }); }
				else if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show() { shown = this; }

		public void Destroy()
		{
			if (shown == this) shown = null;
		}
	}

	public class InterstitialAd
	{
		bool loaded;
		/// <summary>How many were shown.</summary>
		public static int shows;

		public InterstitialAd(string adUnitId) { }
		/// <summary>
		/// Loading here succeeds at once and raises no event, whereas the real ad loads over the
		/// network and may fail.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			shows++;
		}
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			Engine.Later(() => {
				// Every video here rewards 1 "clicks", whereas the real reward comes from the ad
				// unit's settings.
				if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "clicks", Amount = 1 });
				if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
			});
		}
	}
}
