// Stand-in for the MyOffers offer-wall SDK (an ad service): the wall opens and closes and credits nothing.
using System;
using UnityEngine;

public class MyOffersRewards
{
	public int sum;
	public int getSumRewards() { return sum; }
}

public static class MyOffersSDK
{
	public static event Action<MyOffersRewards> OnRewards;
	/// <summary>What the wall credits when it next closes; only a test sets it.</summary>
	public static int nextRewards;

	public static void setDebug(bool debug) { }
	public static void init(string appKey, string userId) { }

	public static void showOfferWall()
	{
		MyOffersRewards rewards = new MyOffersRewards { sum = nextRewards };
		nextRewards = 0;
		Engine.Later(() => { if (OnRewards != null) OnRewards(rewards); });
	}
}
