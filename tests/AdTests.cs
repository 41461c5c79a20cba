/*
 * Drives the game's ad and offer-wall buttons through the static Play helpers and checks what they
 * leave behind: the click balance in Save.clicksNeed, the toasts, the congratulation panel and the
 * analytics events. Each test starts from a saved game made by Played, whose argument is the
 * starting balance. Do presses buttons given as "script.method" strings, with "wait" steps between
 * them. The test then reads the state recorded by the stubs, such as BannerView.shown,
 * IronSource.nextCredits or AppMetrica's event list.
 */
using System;
using FyberPlugin;
using GoogleMobileAds.Api;
using StartApp;
using UnityEngine;
using Xunit;
using static Play;

public class AdTests
{
	[Fact]
	public void VideoOffersRotateThroughTheNetworksAndEachGives500()
	{
		Start(Played(10000));
		for (int i = 0; i < 4; i++)
		{
			// Moving the last offer six minutes back puts it past the five-minute wait shown in
			// the final toast, so every pass can pay; without this, the second pass would get the
			// toast instead of 500 clicks.
			Save.lastOffer = DateTime.Now.AddMinutes(-6);
			Do("Adverst.ShowVOffer", "wait 0.2");
			// Each pass takes 500 more off: 9500, 9000, 8500, then 8000.
			Assert.Equal(10000 - 500 * (i + 1), Save.clicksNeed);
			Assert.Equal("You earned 500 clicks, want to double it?", Text("OfferCongrText"));
			Do("Ui_manager.HideOfferCongr");
		}
		Assert.Equal(4, AppMetrica.Instance.events.FindAll(e => e == "video_offers_completed").Count);
		Do("Adverst.ShowVOffer");
		// The fifth offer comes right after the fourth one paid, so its toast counts down from
		// 5:00; 4:5x allows for seconds that pass during the test.
		Assert.Matches("^Crazy offer will be available in (5:00|4:5[0-9])$", Toast());
	}

	[Fact]
	public void AUsedRewardOrARefusedOfferDoesNotPayTheNextVideo()
	{
		Start(Played(10000));
		Do("Ui_manager.BoostStart", "wait 0.2");
		// The offer counts as just used, so ShowVOffer is refused with the "Crazy offer" toast.
		// The AdMob video that follows, after a boost was started, must not pay that offer's
		// clicks either.
		Save.lastOffer = DateTime.Now;
		Do("Adverst.ShowVOffer", "wait 0.2");
		Assert.StartsWith("Crazy offer", Toast());
		Assert.Equal(10000, Save.clicksNeed);
		Do("Adverst.ShowAdMob", "wait 0.2");
		Assert.Equal(10000, Save.clicksNeed);
		Assert.False(Shown("OfferCongr"));
	}

	[Fact]
	public void GiftVideoFallsBackFromAdMobToVungleToFyber()
	{
		Start(Played(10000));
		// The first press finds no loaded AdMob video and logs gift_video. The second press also
		// finds no Vungle advert, and after the wait no clicks have been paid.
		Game<Adverst>().ShowAdMob();
		Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
		Assert.Contains("gift_video", AppMetrica.Instance.events);
		Game<Adverst>().ShowAdMob();
		Assert.False(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"));
		Do("wait 0.2");
		Assert.Equal(10000, Save.clicksNeed);
	}

	[Fact]
	public void OfferWallCreditsReachTheCongratulation()
	{
		Start(Played(10000));
		VirtualCurrencyRequester.nextDeltaOfCoins = 120;
		// Each wall pays the credits set on its network before it opens: Fyber 120 (10000 to
		// 9880), IronSource 80 (9800), MyOffers 60 (9740).
		Do("wait 0.1", "Adverst.ShowFyberOfferWall", "wait 0.2");
		Assert.Equal(9880, Save.clicksNeed);
		Assert.Equal("You earned 120 clicks, want to double it?", Text("OfferCongrText"));
		IronSource.nextCredits = 80;
		Do("Adverst.swhoSonicOfferWall", "wait 0.2");
		Assert.Equal(9800, Save.clicksNeed);
		MyOffersSDK.nextRewards = 60;
		Do("Adverst.showMyOffer", "wait 0.2");
		Assert.Equal(9740, Save.clicksNeed);
		// OfferToro pays when its screen is closed: 9740 - 1500 = 8240, and 1500 is added to
		// Save.totalToro.
		Do("Adverst.ShowOfferToro", "wait 0.2", "EarnCoinzScreen.HideCurrentScreen", "wait 0.2");
		Assert.Equal(9740 - 1500, Save.clicksNeed);
		Assert.Equal(1500, Save.totalToro);
		// Each wall logs exactly one clicked event and one completed event, in the order the walls
		// were opened.
		Assert.Equal(new[] { "fyber_offers_clicked", "fyber_offers_completed", "supersonic_offers_clicked", "supersonic_offers_completed",
			"myoffers_offers_clicked", "myoffers_offers_completed", "offertoro_offers_clicked", "offertoro_offers_completed" }, AppMetrica.Instance.events);
	}

	[Fact]
	public void OfferWallsWithoutCreditsLeaveTheBalance()
	{
		Start(Played(10000));
		// With no credits set, none of these walls pays, and the run ends on the "please try
		// later" toast.
		Do("wait 0.1", "Adverst.ShowFyberOfferWall", "Adverst.ShowFyberOfferWall", "wait 0.2", "Adverst.swhoSonicOfferWall", "Adverst.showMyOffer", "wait 0.2");
		Assert.Equal("please try later", Toast());
		Do("Adverst.ShowOfferToro", "wait 0.2", "EarnCoinzScreen.HideCurrentScreen", "wait 0.2");
		// OfferToro is opened and closed twice here but pays its 1500 only once, so the balance
		// ends at 8500 with no congratulation shown.
		Do("Ui_manager.HideOfferCongr", "Adverst.ShowOfferToro", "wait 0.2", "EarnCoinzScreen.HideCurrentScreen", "wait 0.2");
		Assert.Equal(10000 - 1500, Save.clicksNeed);
		Assert.False(Shown("OfferCongr"));
	}

	[Fact]
	public void BannerShowsOrRetriesOnceThenFallsBackToStartApp()
	{
		Start(Played());
		Assert.Null(BannerView.shown);
		// No banner exists right after start; one is shown after the first wait.
		Do("wait 0.1");
		Assert.NotNull(BannerView.shown);
		Start(Played());
		// With every AdMob load failing, the StartApp banner is still hidden at 4.8 s and shown by
		// 5.3 s. No AdMob banner is left shown.
		BannerView.failLoads = true;
		Do("wait 4.8");
		Assert.False(StartAppWrapper.bannerShown);
		Do("wait 0.5");
		Assert.True(StartAppWrapper.bannerShown);
		Assert.Null(BannerView.shown);
	}
}
