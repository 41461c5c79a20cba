// Stand-in for the Vungle ads SDK (an ad service): a played ad is watched to the end, then the next one is cached.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView, WasCallToActionClicked;
}

public static class Vungle
{
	static readonly HashSet<string> loaded = new HashSet<string>();
	public static event Action onInitializeEvent;
	public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string appId, string[] placements)
	{
		Engine.Later(() => { if (onInitializeEvent != null) onInitializeEvent(); });
	}

	public static void loadAd(string placement) { loaded.Add(placement); }
	public static bool isAdvertAvailable(string placement) { return loaded.Contains(placement); }

	public static void playAd(string placement)
	{
		loaded.Remove(placement);
		Engine.Later(() => {
			if (onAdFinishedEvent != null) onAdFinishedEvent(placement, new AdFinishedEventArgs { IsCompletedView = true });
			loadAd(placement);
		});
	}
}
