// Stand-in for the IronSource ads SDK (an ad service): the offer wall opens and closes and credits nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceConfig
{
	static IronSourceConfig instance;
	public static IronSourceConfig Instance { get { return instance ?? (instance = new IronSourceConfig()); } }
	public void setClientSideCallbacks(bool status) { }
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string OFFERWALL = "offerwall";
}

public class IronSourceError
{
	public string description;
}

public static class IronSourceEvents
{
	public static event Action onOfferwallClosedEvent, onOfferwallOpenedEvent;
	public static event Action<IronSourceError> onOfferwallShowFailedEvent, onGetOfferwallCreditsFailedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static event Action<bool> onOfferwallAvailableEvent;

	internal static void Available()
	{
		Engine.Later(() => { if (onOfferwallAvailableEvent != null) onOfferwallAvailableEvent(true); });
	}

	internal static void Show()
	{
		Engine.Later(() => {
			// Opened and closed fire together here, whereas the real wall stays open until the
			// user leaves it.
			if (onOfferwallOpenedEvent != null) onOfferwallOpenedEvent();
			if (onOfferwallClosedEvent != null) onOfferwallClosedEvent();
		});
	}

	internal static void Credit(int credits)
	{
		Dictionary<string, object> dict = new Dictionary<string, object> { { "credits", credits } };
		Engine.Later(() => { if (onOfferwallAdCreditedEvent != null) onOfferwallAdCreditedEvent(dict); });
	}
}

public class IronSource
{
	static IronSource agent;
	public static IronSource Agent { get { return agent ?? (agent = new IronSource()); } }
	/// <summary>What the next credit check reports; only a test sets it.</summary>
	public static int nextCredits;

	/// <summary>
	/// init here only announces that the offer wall is available, whereas the real SDK initializes
	/// the listed ad units.
	/// </summary>
	public void init(string appKey, params string[] adUnits) { IronSourceEvents.Available(); }
	public void validateIntegration() { }
	public void onApplicationPause(bool isPaused) { }
	public void showOfferwall() { IronSourceEvents.Show(); }

	public void getOfferwallCredits()
	{
		IronSourceEvents.Credit(nextCredits);
		nextCredits = 0;
	}
}
