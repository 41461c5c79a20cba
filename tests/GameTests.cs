/*
 * Plays the clicker game end to end through the static Play helpers, test by test. The areas
 * covered are the guided tour, tapping and the boost, the settings, FAQ and daily reward, the
 * offline checks, redeeming a gift card, offer congratulations, the spin wheel with its hearts,
 * and the scene and camera setup. Start either begins a new game or loads a DataToSave made by
 * Played. keepFolders restarts on the files a previous run wrote, which is how the tests check
 * that progress survives a quit. The assertions read Save fields, texts, colours, sprites,
 * Animator flags and the stubs' records of notifications, interstitials and analytics events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Area730.Notifications;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
	[Fact]
	public void NewGameStartsTheTourAndProgressComesBackOnTheNextStart()
	{
		Start();
		Assert.Equal("1000000", Text("Count"));
		Assert.True(Shown("Tour0"));
		// One tap takes the new game's 1000000 down to 999999. Quitting must save it, because the
		// restart with keepFolders shows 999999 and skips the tour.
		Do("tutorial.StartGame", "Main.DonkeyClick", "quit");
		Assert.True(Engine.quitRequested);
		Start(keepFolders: true);
		Assert.Equal("999999", Text("Count"));
		Assert.False(Shown("Tour0"));
	}

	[Fact]
	public void TapTakesTheBoostFactorOff()
	{
		Start(Played(100));
		Do("Main.DonkeyClick");
		Game<Main>().boostCoof = 2;
		// The first tap takes 1 (100 to 99). With boostCoof set to 2, the next tap takes 2 (99 to
		// 97), and the counter shows the same value.
		Do("Main.DonkeyClick");
		Assert.Equal(97, Save.clicksNeed);
		Assert.Equal("97", Text("Count"));
	}

	[Fact]
	public void GuidedTourDimsLightsAndPausesUntilStartGame()
	{
		Start();
		// While the tour runs, tour parts are dimmed to 0.2 grey and the counter is not white; the
		// later steps turn single parts and labels white.
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), Obj("TourPart12").GetComponent<Image>().color);
		Assert.NotEqual(Color.white, Obj("Count").GetComponent<Text>().color);
		Do("tutorial.ShowFirstTutorial");
		// The first tour step stops game time (timeScale 0); only StartGame sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("sprites/donkey_tutorial_2", Obj("Donkey").GetComponent<SpriteRenderer>().sprite.name);
		Do("tutorial.ShowSecondTutorial");
		Assert.Equal("sprites/donkey_0", Obj("Donkey").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Color.white, Obj("TourPart16").GetComponent<Image>().color);
		Assert.Equal(Color.white, Obj("TourLabel9").GetComponent<Text>().color);
		Do("tutorial.ShowThirdTut");
		Assert.NotEqual(Color.white, Obj("TourPart16").GetComponent<Image>().color);
		Assert.Equal(Color.white, Obj("TourPart0").GetComponent<Image>().color);
		Do("tutorial.ShowFourthTut", "tutorial.ShowFifthTut");
		Assert.Equal(Color.white, Obj("TourLabel2").GetComponent<Text>().color);
		Assert.NotEqual(Color.white, Obj("TourLabel4").GetComponent<Text>().color);
		// During the tour, settings, boost, the internet panel and the spin stay closed, even when
		// offline.
		Do("Ui_manager.ShowSettings", "Ui_manager.BoostStart", "offline", "Ui_manager.ShowSpin");
		Assert.False(Shown("Settings") || Shown("BoostTimer") || Shown("InternetCheck") || Shown("SpinPanel"));
		Do("online", "tutorial.StartGame");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Save.firstStart);
		Assert.Equal(Color.white, Obj("Count").GetComponent<Text>().color);
		// After the tour, AppTour from the settings closes them and starts the tour again.
		Do("Ui_manager.ShowSettings", "Ui_manager.AppTour");
		Assert.False(Shown("Settings"));
		Assert.True(Shown("Tour0") && Game<tutorial>().showTut);
	}

	[Fact]
	public void SettingsFaqExitAndDailyReward()
	{
		Start(Played());
		Do("Ui_manager.ShowSettings");
		Assert.True(Shown("Settings") && Shown("BlackImage"));
		Do("Ui_manager.HideSettings", "Ui_manager.ShowFAQ");
		Assert.False(Shown("Settings") || Shown("BlackImage"));
		Assert.True(Shown("FAQ"));
		// ShowDeilyRew takes the bonus as its argument, so 300 appears in the text. Closing the
		// reward panel then shows one interstitial.
		Do("Ui_manager.HideFaq", "Ui_manager.ShowDeilyRew 300");
		Assert.False(Shown("FAQ"));
		Assert.Equal("We give you 300 bonus clicks, thank you for being with us! ", Text("DailyText"));
		Do("Ui_manager.HideDailyRewards");
		Assert.False(Shown("DailyReward"));
		Assert.Equal(1, InterstitialAd.shows);
		Do("Ui_manager.ShowExit", "Ui_manager.HideExit");
		Assert.False(Shown("ExitMenu"));
		Do("Main.DonkeyClick", "Ui_manager.ShowExit", "Ui_manager.Exit");
		Assert.True(Engine.quitRequested);
		// Exit writes the game to save.json in the save folder, with the balance 999999 left by
		// the tap.
		Assert.Contains("\"clicksNeed\":999999", File.ReadAllText(Path.Combine(SaveDir, "save.json")));
	}

	[Fact]
	public void EveryOnlineActionShowsTheInternetPanelOffline()
	{
		Start(Played());
		Do("offline");
		// Before each press the panel is closed again, so every online action must open
		// InternetCheck on its own. None of them may log an analytics event.
		foreach (string press in new[] { "Ui_manager.BoostStart", "Ui_manager.ShowSpin", "Ui_manager.SHowSpin", "Adverst.ShowVOffer",
			"Adverst.ShowOfferToro", "Adverst.swhoSonicOfferWall", "Adverst.ShowFyberOfferWall", "Adverst.showMyOffer" })
		{
			Do("Ui_manager.HideCheckInternet");
			Assert.False(Shown("InternetCheck"));
			Do(press);
			Assert.True(Shown("InternetCheck"), press);
		}
		Assert.Empty(AppMetrica.Instance.events);
		Do("Ui_manager.SelectCards Visa");
		// Choosing a card offline gives only a toast.
		Assert.Equal("Check your internet connection and try again", Toast());
	}

	[Fact]
	public void BoostDoublesTapsFor59SecondsThenWaits15Minutes()
	{
		Start(Played(100));
		Do("Ui_manager.BoostStart");
		Assert.True(Shown("BoostTimer"));
		Assert.False(Shown("BoostButton"));
		// The boost doubles taps: the first tap takes 100 to 98, and 30 s later the timer reads
		// 0:29, counting down from 59.
		Do("Main.DonkeyClick", "wait 30");
		Assert.Equal(98, Save.clicksNeed);
		Assert.Equal("0:29", Text("BoostTimerText"));
		// At 60 s the boost is over, so a tap takes 1 (97). A new boost is refused with a wait of
		// about 15 minutes (14:xx), and boostCoof stays 1.
		Do("wait 30", "Main.DonkeyClick");
		Assert.Equal(97, Save.clicksNeed);
		Assert.True(Shown("BoostButton"));
		Do("Ui_manager.BoostStart");
		Assert.StartsWith("Boost x2 will be available in 14:", Toast());
		Assert.Equal(1, Game<Main>().boostCoof);
	}

	[Fact]
	public void BoostIsAllowedAgainOnAnotherDay()
	{
		DataToSave save = Played();
		// lastBoost lies 23 h 55 min back, on the previous date, and the boost is granted with
		// boostCoof 2.
		save.lastBoost = DateTime.Now.AddDays(-1).AddMinutes(5);
		Start(save);
		Do("Ui_manager.BoostStart");
		Assert.Equal(2, Game<Main>().boostCoof);
	}

	[Fact]
	public void RedeemAtZeroChoosesACardSavesTheEmailAndResets()
	{
		// A balance of 0 opens the redeem screen at start.
		Start(Played(0));
		Assert.True(Shown("RedeemUI") && Shown("WinCanvas"));
		Do("Ui_manager.SelectCards Visa");
		Assert.True(Shown("Check"));
		// Selecting Visa greys its button to 0.5 and shows the Check mark. "@mail", with nothing
		// before the @, is refused.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Obj("Visa").GetComponent<Image>().color);
		Do("type InputField @mail", "Ui_manager.SaveCards");
		Assert.Equal("Wrong email format", Toast());
		Do("type InputField me@mail.com", "Ui_manager.SaveCards");
		Assert.Equal("Your email was successfully saved", Toast());
		Assert.Equal(1, Save.checkCard);
		// Closing after a saved email logs get_visa, shows the reward message and resets the
		// balance to 1000000.
		Do("Ui_manager.HideRedeem");
		Assert.Equal(1000000, Save.clicksNeed);
		Assert.Contains("get_visa", AppMetrica.Instance.events);
		Assert.True(Shown("RewardMessage"));
		Assert.False(Shown("RedeemUI"));
		// After a restart, the saved email is shown again, saving again keeps checkCard at 1, and
		// closing hides the screen.
		Start(keepFolders: true);
		Do("Ui_manager.ShowRedeem");
		Assert.Equal("me@mail.com", Text("EmailText"));
		Do("Ui_manager.SaveCards");
		Assert.Equal(1, Save.checkCard);
		Do("Ui_manager.HideRedeem");
		Assert.False(Shown("RedeemUI"));
	}

	[Fact]
	public void RedeemRulesBeforeZeroAndWinRAfterSixSeconds()
	{
		Start(Played(5));
		// Before the balance reaches 0, WinRedeem gives only the rule toast.
		Do("Ui_manager.ShowRedeem", "Ui_manager.WinRedeem");
		Assert.Equal("In order to get gift card, please reach 0 balance", Toast());
		Do("Ui_manager.HideRedeem");
		Assert.False(Shown("RedeemUI"));
		Do("Ui_manager.WinR");
		// Below zero counts as reached: after WinR the screen is still hidden at 5 s and shows by
		// 6.1 s.
		Save.clicksNeed = -1;
		Do("wait 5");
		Assert.False(Shown("RedeemUI"));
		Do("wait 1.1");
		Assert.True(Shown("RedeemUI"));
		// Closing with an email but no card is refused with "Choose card" and keeps the balance at
		// -1. Once Visa is chosen, closing resets it to 1000000.
		Do("type InputField me@mail.com", "Ui_manager.HideRedeem");
		Assert.Equal("Choose card", Toast());
		Assert.Equal(-1, Save.clicksNeed);
		Assert.True(Shown("RedeemUI"));
		Do("Ui_manager.SelectCards Visa", "Ui_manager.HideRedeem");
		Assert.Equal(1000000, Save.clicksNeed);
	}

	[Fact]
	public void OfferWonTakesClicksOffAndDoubleWinTakesThemAgain()
	{
		Start(Played(5000));
		// ShowOfferCongr takes the amount off at once (5000 to 4700). The second call takes it
		// again (4400), and DoubleWin takes another 300 through a video (4100) and closes the
		// panel.
		Game<Ui_manager>().ShowOfferCongr("300");
		Assert.Equal("You earned 300 clicks, want to double it?", Text("OfferCongrText"));
		Assert.Equal(4700, Save.clicksNeed);
		Do("Ui_manager.HideOfferCongr");
		Assert.False(Shown("OfferCongr"));
		Assert.Equal("4700", Text("Count"));
		Game<Ui_manager>().ShowOfferCongr("300");
		Do("Ui_manager.DoubleWin", "wait 0.2");
		Assert.Equal(4100, Save.clicksNeed);
		Assert.False(Shown("OfferCongr"));
	}

	[Fact]
	public void DoubleWinPaysThroughEveryVideoNetwork()
	{
		Start(Played(10000));
		for (int i = 0; i < 4; i++)
		{
			Game<Ui_manager>().ShowOfferCongr("100");
			// Each pass takes 100 on showing and 100 for the doubling video, so four passes take 8
			// × 100 = 800, whichever video network plays.
			Do("Ui_manager.DoubleWin", "wait 0.2");
		}
		Assert.Equal(10000 - 8 * 100, Save.clicksNeed);
	}

	[Fact]
	public void SpinSpendsAHeartAndPaysThePrize()
	{
		Start(Played(5000));
		Do("Ui_manager.ShowSpin");
		Assert.True(Shown("SpinPanel") && Obj("SpinPanel").GetComponent<Animator>().GetBool("show"));
		// A spin leaves one heart and turns Heart2's image to "like". It schedules one
		// notification in each of the two notification libraries, due in three hours, and starts
		// the roulette spinning.
		Do("Spin.StartSpin");
		Assert.Equal(1, Save.hearts);
		Assert.Equal("sprites/ui/events/like", Obj("Heart2").GetComponent<Image>().sprite.name);
		Assert.Single(AndroidNotifications.scheduled);
		Assert.Single(Assets.SimpleAndroidNotifications.NotificationManager.scheduled);
		Assert.Equal(" Spin Again for More Clicks!", AndroidNotifications.scheduled[0].title);
		Assert.InRange(AndroidNotifications.scheduled[0].delay.TotalHours, 2.99, 3.01);
		Assert.True(Obj("Roulette").GetComponent<Animator>().GetBool("spinning"));
		Do("wait 3.1");
		// The prize is one of 500 to 1000 in steps of 100. Double takes it a second time, so a
		// prize of 700 gives 5000 - 1400 = 3600.
		int prize = 5000 - Save.clicksNeed;
		Assert.Contains(prize, new[] { 500, 600, 700, 800, 900, 1000 });
		Assert.Equal(" You won " + prize + " clicks", Text("winMessage"));
		Do("Spin.Double", "wait 0.2");
		Assert.Equal(5000 - 2 * prize, Save.clicksNeed);
		Assert.False(Shown("WinAlert"));
		// Escape closes the spin panel by clearing its "show" flag, and the counter shows the
		// balance left after doubling.
		Do("key Escape");
		Assert.False(Obj("SpinPanel").GetComponent<Animator>().GetBool("show"));
		Assert.Equal((5000 - 2 * prize).ToString(), Text("Count"));
	}

	[Fact]
	public void TheEndOfTheHideAnimationHidesThePanel()
	{
		Start(Played());
		// HideSpin only starts the hide animation; the panel goes away only when AnimScr.Off runs
		// at the animation's end.
		Do("Ui_manager.ShowSpin", "Ui_manager.HideSpin");
		Assert.True(Shown("SpinPanel"));
		Do("AnimScr.Off");
		Assert.False(Shown("SpinPanel"));
	}

	[Fact]
	public void NoHeartsWaitsAndHeartsComeBackAfterThreeHours()
	{
		DataToSave save = Played();
		save.hearts = -1;
		// Three spin times: 4 h ago, which is past three hours and brings hearts from -1 to 0; 1 h
		// 30 s ago; and now. The next heart is due in 3 h - 1 h 30 s = 1:59:30, so the timer
		// starts with "01:5".
		save.lastTimeInSpin = new Queue<DateTime>(new[] { DateTime.Now.AddHours(-4), DateTime.Now.AddHours(-1).AddSeconds(-30), DateTime.Now });
		Start(save);
		Assert.Equal(0, Save.hearts);
		Assert.Equal("sprites/ui/events/like_active", Obj("Heart0").GetComponent<Image>().sprite.name);
		Assert.StartsWith("01:5", Text("TimeText"));
		// With hearts forced back to -1, a spin is refused with the same countdown and the
		// roulette does not start.
		Save.hearts = -1;
		Do("Spin.StartSpin");
		Assert.StartsWith("New spins will be available in 01:5", Toast());
		Assert.False(Obj("Roulette").GetComponent<Animator>().GetBool("spinning"));
	}

	[Fact]
	public void SpinWaitsForAPendingAdAndClaimShowsTheInterstitial()
	{
		Start(Played());
		// A pending video blocks the spin with a wait toast. Once it is cleared, the spin runs,
		// and Claim after 3.1 s closes WinAlert and shows one interstitial.
		Game<Spin>().needShowVideo = true;
		Do("Spin.StartSpin");
		Assert.Equal("Please wait for server connection", Toast());
		Game<Spin>().needShowVideo = false;
		Do("Spin.StartSpin", "wait 3.1", "Spin.Claim");
		Assert.False(Shown("WinAlert"));
		Assert.Equal(1, InterstitialAd.shows);
	}

	[Fact]
	public void SHowSpinLoadsTheSpinSceneWithTheSavedGame()
	{
		Start(Played(1234));
		// SHowSpin opens the spin panel in the spin scene, and the 1233 shown there proves the
		// tapped balance is carried over.
		Do("Main.DonkeyClick", "Ui_manager.SHowSpin");
		Assert.True(Shown("SpinPanel"));
		Assert.Equal("1233", Text("Count"));
	}

	[Fact]
	public void BackgroundFillsTheCameraView()
	{
		Start(Played());
		// The expected values match a 1-unit sprite filling a view 2 × 5 units high on a 1080 ×
		// 1920 screen: 10 high and 10 × 1080 / 1920 = 5.625 wide.
		Vector3 scale = Obj("Background").transform.localScale;
		Assert.Equal(10f * 1080 / 1920, scale.x, 3);
		Assert.Equal(10f, scale.y, 3);
	}
}
