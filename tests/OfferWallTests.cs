/*
 * Drives the offer wall, credit history, missing-credit report, video screen and SDK entry points
 * through the Play helpers, then checks visible objects, texts, list cell counts and the lines
 * written to the sent log. Each test begins from a fresh start with a saved game, and files in the
 * data folder are written or deleted mid-test so that the next fetch sees an empty, failing or
 * missing response. Every wait after an action gives the screen time to finish loading before the
 * assertions read its state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class OfferWallTests
{
	/// <summary>
	/// Reads the number of rows the named scroll list was told to hold, not how many are visible.
	/// </summary>
	static int Cells(string list)
	{
		return Obj(list).GetComponent<LoopVerticalScrollRect>().totalCount;
	}

	[Fact]
	public void OfferListShowsTheWallOrFreeAppsAndReportsItsClose()
	{
		Start(Played());
		SDKInit.Instance.ShowOfferWall();
		// The loader is up right after the call and gone after a tenth of a second, so the offers
		// arrive asynchronously.
		Assert.True(Shown("Loading"));
		Do("wait 0.1");
		Assert.False(Shown("Loading"));
		Assert.Equal("EARN COINS", Text("EarnTitle"));
		Assert.Equal("My Coins", Text("MyCoinzText"));
		Assert.Equal(3, Cells("OffersList"));
		Assert.Equal("EarnCoinzItem", Obj("OffersList").GetComponent<LoopVerticalScrollRect>().prefabName);
		Assert.True(Shown("OfferWallBottom"));
		// The first sent line is the impression recorded when the wall opens.
		Assert.Equal("impression  OfferWall", Sent()[0]);
		Do("EarnCoinzScreen.HideCurrentScreen", "wait 0.1");
		Assert.False(Shown("EarnCoinzView"));
		// Hiding the wall leads to the congratulation text carrying the 1500 credited from the
		// example data.
		Assert.Equal("You earned 1500 clicks, want to double it?", Text("OfferCongrText"));
		// Switching to the non-incentive wall reuses the same list, changing only its title,
		// prefab, footer and row count.
		Do("SDKInit.ShowNonIncentOfferWall", "wait 0.1");
		Assert.Equal("TRY FREE APPS", Text("EarnTitle"));
		Assert.Equal("NonIncentItem", Obj("OffersList").GetComponent<LoopVerticalScrollRect>().prefabName);
		Assert.True(Shown("NonIncentBottom") && !Shown("OfferWallBottom"));
		Assert.Equal(2, Cells("OffersList"));
		// Checks the start screen name the SDK entry recorded.
		Assert.Equal(ScreenController.EARN_COINZ_VIEW, ScreenController.startScreenName);
	}

	[Fact]
	public void OfferListShowsTheEmptyPanelOnNoOffersErrorsAndOffline()
	{
		Start(Played());
		// An offers array that is empty but well formed must show the empty panel rather than an
		// error.
		File.WriteAllText(Path.Combine(DataDir, "OfferWall.json"), "{\"response\": {\"currency_name\": \"coins\", \"offers\": []}}");
		Do("SDKInit.ShowOfferWall", "wait 0.1");
		Assert.True(Shown("OffersEmpty"));
		Assert.Equal(Constants.NO_ITEMS_AVAILABLE, Text("OffersEmptyText"));
		Assert.Equal(0, Cells("OffersList"));
		File.WriteAllText(Path.Combine(DataDir, "OfferWall.json"), "{\"error_desc\": \"wrong app id\"}");
		// A failing response fetched while offline shows the offline message, and the loader still
		// goes away.
		Do("offline", "EarnCoinzScreen.OnTapToRepaet", "wait 0.1");
		Assert.Equal(Constants.NO_INTERNET_CONNECTION, Text("OffersEmptyText"));
		Assert.False(Shown("Loading"));
		// The same failing response online falls back to the no-items message.
		Do("online", "EarnCoinzScreen.OnTapToRepaet", "wait 0.1");
		Assert.Equal(Constants.NO_ITEMS_AVAILABLE, Text("OffersEmptyText"));
		File.Delete(Path.Combine(DataDir, "OfferWall.json"));
		// With no data file at all, an offline retry followed by an online retry ends on the
		// no-items message from the last attempt.
		Do("offline", "EarnCoinzScreen.OnTapToRepaet", "wait 0.1", "online", "EarnCoinzScreen.OnTapToRepaet", "wait 0.1");
		Assert.Equal(Constants.NO_ITEMS_AVAILABLE, Text("OffersEmptyText"));
		Assert.True(Shown("OffersEmpty"));
	}

	[Fact]
	public void CreditHistoryShowsResultsAndClosesBackWithoutRefetch()
	{
		Start(Played());
		Do("SDKInit.ShowOfferWall", "wait 0.1", "EarnCoinzScreen.OnMyCoinzClick", "wait 0.1");
		Assert.True(Shown("EarnCoinzView") && Shown("UserInfoScreen"));
		Assert.Equal(2, Cells("HistoryList"));
		Assert.Equal("YOUR COINS", Text("YourTitle"));
		Assert.Equal("Coins", Text("ColumnCoinz"));
		Assert.False(Shown("HistoryEmpty"));
		// Deleting the offers data before closing proves that closing shows the earlier list again
		// without fetching it, since a refetch would find nothing.
		File.Delete(Path.Combine(DataDir, "OfferWall.json"));
		Do("UserInfoScreen.CloseClick", "wait 0.1");
		Assert.False(Shown("UserInfoScreen"));
		Assert.Equal(3, Cells("OffersList"));
		// Only the opening impression was sent, so closing the history logged nothing.
		Assert.Single(Sent());
	}

	[Fact]
	public void CreditHistoryEmptyAndErrors()
	{
		Start(Played());
		File.WriteAllText(Path.Combine(DataDir, "UserInfo.json"), "{\"response\": {\"currency_name\": \"gems\", \"results\": []}}");
		Do("SDKInit.ShowOfferWall", "wait 0.1", "EarnCoinzScreen.OnMyCoinzClick", "wait 0.1");
		Assert.True(Shown("HistoryEmpty") && Shown("YourTitle") && Shown("Columns"));
		// The title is built from the response's currency name in upper case.
		Assert.Equal("YOUR GEMS", Text("YourTitle"));
		Do("offline", "UserInfoScreen.OnTapToRepaet", "wait 0.1");
		Assert.Equal(Constants.NO_INTERNET_CONNECTION, Text("HistoryEmptyText"));
		File.Delete(Path.Combine(DataDir, "UserInfo.json"));
		Do("online", "UserInfoScreen.OnTapToRepaet", "wait 0.1");
		Assert.Equal(Constants.NO_ITEMS_AVAILABLE, Text("HistoryEmptyText"));
		Do("SDKInit.ShowLoader");
		// A null currency name with no results must still hide the loader shown just before.
		UserInfoScreen.Instance.OnGetUserInfoAction("{\"response\": {\"currency_name\": null, \"results\": []}}");
		Assert.False(Shown("Loading"));
	}

	[Fact]
	public void MissingCreditReportTakesUpToThreeScreenshotsAndSendsThem()
	{
		Start(Played());
		Do("SDKInit.ShowOfferWall", "wait 0.1", "EarnCoinzScreen.OnMyCoinzClick", "wait 0.1", "report 1");
		// An empty gallery answers nothing, as a cancelled picker.
		Do("MissingCoinzScreen.PickGallery", "wait 0.1");
		// Two pictures of 10 and 20 bytes let the sent report be checked by image sizes.
		File.WriteAllBytes(Path.Combine(GalleryDir, "a.png"), new byte[10]);
		File.WriteAllBytes(Path.Combine(GalleryDir, "b.png"), new byte[20]);
		Assert.Equal("COINS", Text("MissingTitle"));
		Assert.Equal("Offer: <color=#0089EAFF>Reach level 5 in Farm Days</color>", Text("MissingOffer"));
		// Each check runs in a fixed order, so the toast names the first missing field: email,
		// then description, then screenshot.
		Do("MissingCoinzScreen.StartMissngRequest");
		Assert.Equal("Fill email", Toast());
		Do("type MissingEmail me@mail.com", "MissingCoinzScreen.StartMissngRequest");
		Assert.Equal("Fill description", Toast());
		Do("type MissingDescription not credited", "MissingCoinzScreen.StartMissngRequest");
		Assert.Equal("Please choose screenshot", Toast());
		// Four picks fill at most three slots, since only Screenshot0 to Screenshot2 exist.
		for (int i = 0; i < 4; i++) Do("MissingCoinzScreen.PickGallery", "wait 0.1");
		Assert.True(Shown("Screenshot0") && Shown("Screenshot1") && Shown("Screenshot2"));
		// A white Submit button marks the form as ready to send.
		Assert.Equal(Color.white, Obj("Submit").GetComponent<Image>().color);
		// Removing slot 0 shifts the rest down, so the last slot hides and slot 0 now holds the
		// 20-byte picture.
		Do("MissingCoinzScreen.RemoveImage 0");
		Assert.False(Shown("Screenshot2"));
		Assert.Equal(20, Obj("Screenshot0").GetComponent<RawImage>().texture.bytes.Length);
		Do("MissingCoinzScreen.StartMissngRequest");
		// The report lists the remaining screenshots by byte size in slot order.
		Assert.Equal("missing 102  me@mail.com \"not credited\" screenshots 20,10", Sent()[1]);
		Do("MissingCoinzScreen.RemoveImage 1", "MissingCoinzScreen.RemoveImage 0");
		Assert.NotEqual(Color.white, Obj("Submit").GetComponent<Image>().color);
		Do("MissingCoinzScreen.OnCloseClick");
		Assert.False(Shown("MissingCoinzScreen"));
		Assert.True(Shown("UserInfoScreen"));
	}

	[Fact]
	public void RewardedVideoPlaysReportsItsAmountAndOpensTheOffer()
	{
		Start(Played());
		Do("SDKInit.ShowRewardedVideo");
		Assert.True(Shown("VideoScreen") && Shown("Loading"));
		// The video plays in landscape and portrait comes back once the screen closes.
		Assert.Equal(ScreenOrientation.LandscapeLeft, UnityEngine.Screen.orientation);
		Do("wait 0.1");
		Assert.False(Shown("Loading"));
		Assert.Equal("Racing Kings", Text("IconText"));
		// After a reload, two seconds are not enough for the banner, but the further 1.1 seconds
		// are, so the replay runs from the start.
		Do("wait 2", "VideoScreen.OnReloadClick", "wait 2");
		Assert.False(Shown("BannerPanel"));
		Do("wait 1.1");
		Assert.True(Shown("BannerPanel") && !Shown("MediaPlayer"));
		Assert.Equal(new[] { "impression 301 RewardVideo", "event 301 finish_video" }, Sent());
		Assert.Equal(40, DelegateController.Instance.videoReward);
		Do("VideoScreen.OnBannerClick");
		// The click URL carries the device identifier twice and asks not to play the video again.
		Assert.Equal("https://offers.example/click/301/" + SystemInfo.deviceUniqueIdentifier + "?gaid=" + SystemInfo.deviceUniqueIdentifier + "&playVideo=0", Engine.openedUrls[0]);
		Assert.False(Shown("VideoScreen"));
		Assert.Equal(ScreenOrientation.Portrait, UnityEngine.Screen.orientation);
	}

	[Fact]
	public void OfferVideoRedirectsAtTheEndAndAVideoErrorCloses()
	{
		Start(Played());
		// Auto redirect set to 1 makes the end of the video open the offer URL without a banner
		// click.
		OffersResponse.Offer offer = new OffersResponse.Offer { offer_id = "7", offer_url = "https://offers.example/7?src=ow", video_url = "https://offers.example/7.mp4", CPV_auto_redirect = 1 };
		Bundle bundle = new Bundle(Constants.OFFER_BUNDLE_KEY, offer);
		bundle.addKey(Constants.VIDEO_TYPE_BUNDLE_KEY, (int)SDKType.OfferWall);
		ScreenController.Instance.ShowScreen(ScreenController.VIDEO_SCREEN, bundle);
		Do("wait 3.2");
		// The URL already has a query, so the extra parameter is appended with an ampersand.
		Assert.StartsWith("https://offers.example/7?src=ow&gaid=", Engine.openedUrls[0]);
		Assert.True(Shown("EarnCoinzView"));
		Assert.False(Shown("VideoScreen"));
		// An empty video URL makes playback fail, and the screen closes along with its loader.
		offer.video_url = "";
		bundle.addKey(Constants.VIDEO_TYPE_BUNDLE_KEY, (int)SDKType.RewardVideo);
		ScreenController.Instance.ShowScreen(ScreenController.VIDEO_SCREEN, bundle);
		Do("wait 0.1");
		Assert.False(Shown("VideoScreen") || Shown("Loading"));
	}

	[Fact]
	public void SdkEntryShowsLoaderToastVideoAndCredits()
	{
		Start(Played());
		Do("wait 0.1", "SDKInit.ShowLoader");
		Assert.True(Shown("Loading"));
		Do("SDKInit.HideLoader", "SDKInit.ShowToast hello");
		Assert.False(Shown("Loading"));
		Assert.Equal("hello", Toast());
		// The toast hides itself within two seconds.
		Do("wait 2");
		Assert.Null(Toast());
		SDKInit.Instance.ISVideoAvailable();
		Assert.True(Shown("Loading"));
		Do("SDKInit.ShowVideo");
		Assert.Equal(ScreenController.VIDEO_SCREEN, ScreenController.startScreenName);
		Assert.True(Shown("OfferWallSDK"));
		float total = 0, credits = 0;
		DelegateController.Instance.CreditedOWAction += (t, c) => { total = t; credits = c; };
		Do("SDKInit.GetOfferWallCredits", "wait 0.1");
		Assert.Equal(1500, total);
		Assert.Equal(1500, credits);
		// A second fetch reports the same total but no new credits.
		Do("SDKInit.GetOfferWallCredits", "wait 0.1");
		Assert.Equal(0, credits);
	}
}
