// Stand-in for the Fyber ads SDK (an ad service): ads are always there, videos are watched to the end, walls credit nothing.
using System;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat { OFFER_WALL, REWARDED_VIDEO }

	public class Fyber
	{
		public static Fyber With(string appId) { return new Fyber(); }
		public Fyber WithSecurityToken(string token) { return this; }
		public void Start() { }
	}

	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable, AdStarted;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<AdResult> AdFinished;
		public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;

		internal static void Available(AdFormat format)
		{
			// Requests here always find an ad on a later frame, whereas the real SDK can report
			// that no ad is available or that the request failed.
			Engine.Later(() => { if (AdAvailable != null) AdAvailable(new Ad { AdFormat = format }); });
		}

		internal static void Show(Ad ad)
		{
			Engine.Later(() => {
				if (AdStarted != null) AdStarted(ad);
				// Every ad here ends as CLOSE_FINISHED, whereas the real SDK can also report
				// aborted or failed ads.
				if (AdFinished != null) AdFinished(new AdResult { AdFormat = ad.AdFormat, Message = "CLOSE_FINISHED" });
			});
		}

		internal static void Credit(VirtualCurrencyResponse response)
		{
			Engine.Later(() => { if (VirtualCurrencySuccess != null) VirtualCurrencySuccess(response); });
		}
	}

	public class Ad
	{
		public AdFormat AdFormat;
		public void Start() { FyberCallback.Show(this); }
	}

	public class AdResult
	{
		public AdFormat AdFormat;
		public string Message;
	}

	public class RequestError
	{
		public string Description;
	}

	public class VirtualCurrencyResponse
	{
		public double DeltaOfCoins;
	}

	public class OfferWallRequester
	{
		public static OfferWallRequester Create() { return new OfferWallRequester(); }
		public void Request() { FyberCallback.Available(AdFormat.OFFER_WALL); }
	}

	public class RewardedVideoRequester
	{
		public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
		public void Request() { FyberCallback.Available(AdFormat.REWARDED_VIDEO); }
	}

	public class VirtualCurrencyRequester
	{
		/// <summary>What the next check reports; only a test sets it.</summary>
		public static double nextDeltaOfCoins;

		public static VirtualCurrencyRequester Create() { return new VirtualCurrencyRequester(); }

		public void Request()
		{
			FyberCallback.Credit(new VirtualCurrencyResponse { DeltaOfCoins = nextDeltaOfCoins });
			nextDeltaOfCoins = 0;
		}
	}
}
