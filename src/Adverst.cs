/*
 * Starts several ad SDKs (Fyber, IronSource, Vungle, AdColony, Google Mobile Ads, OfferToro,
 * MyOffers, StartApp) and AppMetrica, then routes button taps to offer walls, rewarded videos and
 * banners. Awake configures the SDKs, OnEnable hooks the Fyber, IronSource and OfferToro
 * callbacks, and Start sends the first requests and hooks the rest. Rewarded videos go through
 * ShowVideoOffer, which rotates across AdMob, Vungle, AdColony and Fyber using a static counter.
 * The flags itIsOffer, offerWithoutDouble and offerDoub are set before a video plays. Each
 * network's finish callback reads them to choose between a congratulation dialog and reducing
 * gn.save.clicksNeed, and the Fyber, Vungle and AdColony callbacks then clear all three. AdMob
 * rewards only set showGoogleCongr, which Update applies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using FyberPlugin;
using GoogleMobileAds.Api;
using System.Security.Cryptography;
using StartApp;


public class Adverst : MonoBehaviour
{
    /// <summary>
    /// Offer wall requester; OnAdFinished replaces it with a new one and requests again each time
    /// an offer wall closes.
    /// </summary>
    FyberPlugin.OfferWallRequester ofR;
    FyberPlugin.RewardedVideoRequester fyberRequesrVideo;
    /// <summary>
    /// Last Fyber rewarded video reported available, or null; OnAdAvailable sets it,
    /// OnAdNotAvailable clears it, and ShowVideoOffer nulls it after starting it.
    /// </summary>
    Ad fyberVideo;
    /// <summary>
    /// Last available Fyber offer wall, or null; ShowFyberOfferWall nulls it once started so the
    /// same ad is not started twice.
    /// </summary>
    Ad offAd;

    string ironSourcKey;
    bool canShowOfferSonic;


    FyberPlugin.VirtualCurrencyRequester virtRequester;

    string toroAppId;
    string toroSecretKey;
    string toroUserId;

    RewardBasedVideoAd adMobVideo;
    /// <summary>
    /// Set by the AdMob reward callback, then read and reset by the next Update.
    /// </summary>
    bool showGoogleCongr = false;

    string[] playsmentsVungle;

    DateTime timeFromlastVideo;

    /// <summary>
    /// Loaded AdColony ad, stored when a request fills and nulled when it opens; ShowVideoOffer
    /// treats null as nothing ready.
    /// </summary>
    AdColony.InterstitialAd colonyAd = null;
    string[] zoneIdColony;

    /// <summary>
    /// Marks that the video or wall now on screen was started as an offer, so the finish callbacks
    /// show the congratulation dialog.
    /// </summary>
    public bool itIsOffer = false;

    private static int videoProority;

    /// <summary>
    /// Index of the next network ShowVideoOffer tries: 0 AdMob, 1 Vungle, 2 AdColony, 3 Fyber;
    /// values above 3 wrap to 0. Being static, the rotation is shared by all instances and kept
    /// across scene loads.
    /// </summary>
    private static int offerVdPrioritet = 0;

    private BannerView bannerView;
    private InterstitialAd intNatAd;
    public  bool showNatAd =false;

    /// <summary>
    /// When set, a finished video subtracts winPrizeSpin from gn.save.clicksNeed instead of showing
    /// the offer dialog; ShowVideoOffer sets it to the inverse of isDouble.
    /// </summary>
    public bool offerWithoutDouble = false;
    public int winPrizeSpin = 0;
    public int offerDouble = 0;
    /// <summary>
    /// When set, a finished video subtracts offerDouble from gn.save.clicksNeed; the amount is then
    /// zeroed so it applies once.
    /// </summary>
    public bool offerDoub = false;

    /// <summary>
    /// Records that the single banner retry has been used; the next failure switches to a StartApp
    /// banner.
    /// </summary>
    bool firtsTryShowBanner = false;

    public Ui_manager ui;
    public SoundManager sound;
    public ShowToast toast;
    public Spin spinScr;
    public Main gn;

    /// <summary>
    /// While true, Update calls ShowVideoOffer(false) every frame until a network starts a video.
    /// </summary>
    public bool needDoubleVideo = false;

    /// <summary>
    /// Awake runs before OnEnable and Start, so the Fyber requesters created here exist when Start
    /// sends their first requests. The Vungle and AdColony ids are kept in arrays because later
    /// calls reuse element 0.
    /// </summary>
    void Awake()
    {
        Fyber.With("YOUR_FYBER_APP_ID")
            .WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN")
            .Start();
        virtRequester = VirtualCurrencyRequester.Create();

        ofR = OfferWallRequester.Create();
        fyberRequesrVideo = RewardedVideoRequester.Create();

        Debug.Log("Fyber init");


        ironSourcKey = "YOUR_IRONSOURCE_APP_KEY";
        IronSourceConfig.Instance.setClientSideCallbacks(false);
        IronSource.Agent.init(ironSourcKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL);

        Debug.Log("iron init");
        var appId = "YOUR_VUNGLE_APP_ID";
        playsmentsVungle = new string[]{ "YOUR_VUNGLE_PLACEMENT_ID" };
        Vungle.init(appId, playsmentsVungle);

        Debug.Log("Vungle init");


        AdColony.AppOptions appOptions = new AdColony.AppOptions();
        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationPortrait;
        // The device identifier is also the user id passed to OfferToro and MyOffers in Start.
        appOptions.UserId = SystemInfo.deviceUniqueIdentifier;

        zoneIdColony = new string[] { "YOUR_ADCOLONY_ZONE_ID" };

        AdColony.Ads.Configure("YOUR_ADCOLONY_APP_ID", appOptions, zoneIdColony);
        AdColony.Ads.RequestInterstitialAd(zoneIdColony[0]);

        Debug.Log("colony init");

        
    }

    /// <summary>
    /// Sends the first Fyber requests, loads the Vungle placement, hooks the Vungle, AdColony,
    /// MyOffers and AdMob callbacks, and starts loading a banner and a rewarded video.
    /// </summary>
    void Start()
    {
        // Public fields are serialized, so this clears any value set in the scene before the first
        // video.
        itIsOffer = false;
        ofR.Request();
        fyberRequesrVideo.Request();
        IronSource.Agent.validateIntegration();

        toroSecretKey = "YOUR_OFFERTORO_SECRET_KEY";
        toroAppId = "YOUR_OFFERTORO_APP_ID";

        OTOfferWallSettings.Instance.configInit (
                toroAppId,
                toroSecretKey,
                SystemInfo.deviceUniqueIdentifier);


        DelegateController.Instance.Create();
        Debug.Log("toro init");

        Vungle.loadAd(playsmentsVungle[0]);
        Vungle.onInitializeEvent += (OnInicializeVungle);
        Vungle.onAdFinishedEvent += (OnFinishedVideoVungle);


        AdColony.Ads.OnRequestInterstitial += (ColonyAdRequestInterstital);
        AdColony.Ads.OnRewardGranted += (ColonyOnRewardedGrant);
        AdColony.Ads.OnClosed += (ColonyEndVideo);
        AdColony.Ads.OnOpened += (ColonyOpen);

        MyOffersSDK.setDebug(true);
        string userId = SystemInfo.deviceUniqueIdentifier;
        MyOffersSDK.init("YOUR_MYOFFERS_APP_KEY", userId);
        MyOffersSDK.OnRewards += MyOffersSDK_OnRewards;

        showGoogleCongr = false;

        AppMetrica.Instance.OnActivation += (YandexAppMetricaConfig config) =>
        {
            Debug.Log("Metrica active");
        };

        AppMetrica.Instance.ActivateWithAPIKey("YOUR_APPMETRICA_API_KEY");



        Debug.Log("AD START");
        // Initialize the Google Mobile Ads SDK.
        string appIdg = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appIdg);

        string adUnitIdInt = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        intNatAd = new InterstitialAd(adUnitIdInt);

        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Failures go to BannerFailedToLoad, which retries once and then falls back to StartApp; a
        // successful load shows the banner.
        bannerView.OnAdFailedToLoad += BannerFailedToLoad;
        bannerView.OnAdLoaded += BannerView_OnAdLoaded;
        ShowBanners();

        // The rewarded video is a shared singleton: closing it reloads, a failed load retries
        // after five seconds, and a reward only sets showGoogleCongr.
        adMobVideo = RewardBasedVideoAd.Instance;
        adMobVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        adMobVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        adMobVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        RequestAdMobVideo();


        Debug.Log("StartApp init");
        StartAppWrapper.init();
    }

    /// <summary>
    /// Applies AdMob rewards: with showGoogleCongr set, an offer video shows the 500 dialog, a spin
    /// video subtracts winPrizeSpin and a doubling video subtracts offerDouble. For example,
    /// clicksNeed 100 and winPrizeSpin 20 leave 80, and winPrizeSpin becomes 0 so a second reward
    /// cannot subtract it again.
    /// </summary>
    void Update()
    {
        if (showGoogleCongr && !offerWithoutDouble)
        {
            if (itIsOffer)
            {
                AppMetrica.Instance.ReportEvent("video_offers_completed");
                ui.ShowOfferCongr("500");
                showGoogleCongr = false;
                itIsOffer = false;
            }
        }

        if (showGoogleCongr&& offerWithoutDouble)
        {
            gn.save.clicksNeed -= winPrizeSpin;
            winPrizeSpin = 0;
            offerWithoutDouble = false;
        }

        if(showGoogleCongr && offerDoub)
        {
            gn.save.clicksNeed -= offerDouble;
            offerDouble = 0;
            offerDoub = false;
        }
        // The reward is handled in the frame it arrives, so a later video does not find it.
        showGoogleCongr = false;

        // The interstitial requested by ShowNAtiveBanner is shown on the first frame it reports
        // loaded; clearing the flag keeps it from showing again.
        if ((showNatAd == true) && (intNatAd.IsLoaded()))
        {
            intNatAd.Show();
            showNatAd = false;
        }

        // ShowVideoOffer(false) sets offerWithoutDouble, so CanShowVideoOffer skips the internet
        // and cooldown checks and the call fails only while no network has a video ready.
        if(needDoubleVideo) needDoubleVideo = !ShowVideoOffer(false);
    }

    /// <summary>
    /// OnEnable runs before Start, so these handlers are attached before Start sends the first
    /// Fyber requests. OnDisable removes the same handlers so a disabled object gets none of these
    /// callbacks.
    /// </summary>
    void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdFinished += OnAdFinished;
        FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
        FyberCallback.AdStarted += OnFyberEventStart;

        IronSourceEvents.onOfferwallClosedEvent += SonicOfferwallClosed;
        IronSourceEvents.onOfferwallOpenedEvent += SonicOfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += SonicOfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent += SonicOfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += SonicGetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += SonicOfferwallAvailableEvent;

        DelegateController.Instance.CloseOWAction += ToroClosed;
        DelegateController.Instance.CreditedOWAction += ToroCredits;

    }

   
    void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.AdFinished -= OnAdFinished;
        FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
        FyberCallback.AdStarted -= OnFyberEventStart;

        IronSourceEvents.onOfferwallClosedEvent -= SonicOfferwallClosed;
        IronSourceEvents.onOfferwallOpenedEvent -= SonicOfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent -= SonicOfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent -= SonicOfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= SonicGetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent -= SonicOfferwallAvailableEvent;

        DelegateController.Instance.CloseOWAction -= ToroClosed;
        DelegateController.Instance.CreditedOWAction -= ToroCredits;
    }

    
    private void OnFyberEventStart(Ad ad)
    {
    }

    /// <summary>
    /// Caches the ad by format so ShowFyberOfferWall and ShowVideoOffer can start it later without
    /// a new request.
    /// </summary>
    private void OnAdAvailable(Ad ad)
    {
        Debug.Log("Fyber Avialable");
        Debug.Log(ad.AdFormat);

        if (ad.AdFormat == AdFormat.OFFER_WALL)
        {
            offAd = ad;
        }
        if (ad.AdFormat == AdFormat.REWARDED_VIDEO)
        {
            fyberVideo = ad;
        }
    }

    /// <summary>
    /// Clears the cached ad of that format so callers treat it as unavailable.
    /// </summary>
    private void OnAdNotAvailable(AdFormat adFormat)
    {
        Debug.Log("fyber not available");
        Debug.Log(adFormat);

        if (adFormat == AdFormat.OFFER_WALL)
        {
            offAd = null;
        }
        if (adFormat == AdFormat.REWARDED_VIDEO)
        {
            fyberVideo = null;
        }
    }

    private void OnRequestFail(RequestError error)
    {
        Debug.Log("OnRequestError: " + error.Description);
    }

    /// <summary>
    /// Starts the cached wall only when online and sets itIsOffer, so OnCurrencyResponse shows the
    /// dialog for coins earned there.
    /// </summary>
    public void ShowFyberOfferWall()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("fyber_offers_clicked");

            if (offAd != null)
            {
                offAd.Start();
                offAd = null;
                itIsOffer = true;
            }
            else
            {
                toast.showToastOnUiThread("please try later");
            }
        }
       
    }

    /// <summary>
    /// After an offer wall closes, asks Fyber for the earned currency and prepares the next wall.
    /// After a rewarded video, credits only when the message is CLOSE_FINISHED, yet always clears
    /// the three flags and requests another video.
    /// </summary>
    public void OnAdFinished(AdResult result)
    {
        if (result.AdFormat == AdFormat.OFFER_WALL)
        {
            // The result arrives in OnCurrencyResponse.
            virtRequester.Request();

            ofR = OfferWallRequester.Create();
            ofR.Request();

        }

        if (result.AdFormat == AdFormat.REWARDED_VIDEO)
        {
            if (result.Message == "CLOSE_FINISHED")
            {
                if (itIsOffer && !offerWithoutDouble)
                {
                    AppMetrica.Instance.ReportEvent("video_offers_completed");
                    ui.ShowOfferCongr("500");
                }

                if (offerWithoutDouble)
                {
                    gn.save.clicksNeed -= winPrizeSpin;
                    winPrizeSpin = 0;
                }
                
                if(offerDoub)
                {
                    gn.save.clicksNeed -= offerDouble;
                    offerDouble = 0;
                }
            }

            offerWithoutDouble = false;
            offerDoub = false;
            itIsOffer = false;
            fyberRequesrVideo.Request();

            Screen.orientation = ScreenOrientation.Portrait; //Fyber screen orientation bug fix
        }


    }

    public void OnCurrencyResponse(VirtualCurrencyResponse response)
    {
        // Only a positive DeltaOfCoins while itIsOffer is set shows the dialog, with that amount
        // as its text.
        if (int.Parse(response.DeltaOfCoins.ToString()) > 0 && itIsOffer)
        {
            AppMetrica.Instance.ReportEvent("fyber_offers_completed");

            //final dialog

            ui.ShowOfferCongr(response.DeltaOfCoins.ToString());
        }

    }

    /// <summary>
    /// Forwards Unity's pause and resume state to IronSource.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
       
        IronSource.Agent.onApplicationPause(isPaused);
    }


    /************* Sonic offer wall *************/
    void SonicOfferwallAvailableEvent(bool canShowOfferwall)
    {
        Debug.Log("Sonic live");
        canShowOfferSonic = canShowOfferwall;
    }

    void SonicOfferwallOpenedEvent()
    {
        Debug.Log("Open event");
    }

    void SonicOfferwallShowFailedEvent(IronSourceError error)
    {
        Debug.Log("Fail");
    }

    /// <summary>
    /// A positive credits value is reported and shown as the dialog amount; zero or less does
    /// nothing.
    /// </summary>
    void SonicOfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        if (int.Parse(dict["credits"].ToString()) > 0)
        {
            Debug.Log("Credits event " + dict["credits"].ToString());
            AppMetrica.Instance.ReportEvent("supersonic_offers_completed");

            //final dialog
            ui.ShowOfferCongr(dict["credits"].ToString());
            Debug.Log("Credits event2 " + dict["credits"].ToString());
        }
    }

    void SonicGetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Debug.Log("SonicOfferwalRewardFails");
    }

    /// <summary>
    /// Closing the wall triggers a credits query whose answer comes back through
    /// SonicOfferwallAdCreditedEvent or SonicGetOfferwallCreditsFailedEvent.
    /// </summary>
    void SonicOfferwallClosed()
    {
        IronSource.Agent.getOfferwallCredits();
        Debug.Log("Close event");
    }

    /// <summary>
    /// Shows the IronSource offer wall only when online, setting itIsOffer first.
    /// </summary>
    public void swhoSonicOfferWall()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("supersonic_offers_clicked");
            itIsOffer = true;
            IronSource.Agent.showOfferwall();
            Debug.Log("show offer");
        }
       
    }
    /************* Sonic offer wall *************/

  /************* Toro offer wall *************/
    
    public void ShowOfferToro()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("offertoro_offers_clicked");
            SDKInit.Instance.ShowOfferWall();
        } 
    }

    public void ToroInitSuccsess()
    {

    }

    /// <summary>
    /// Closing the OfferToro wall requests credits, which arrive in ToroCredits.
    /// </summary>
    public void ToroClosed()
    {
        SDKInit.Instance.GetOfferWallCredits();
    }

    /// <summary>
    /// Credits only when the reported total exceeds the stored save.totalToro, then stores the new
    /// total so a repeated report is ignored. For example, stored 100 with total 150 and credits 50
    /// shows 50 and stores 150; a second report of 150 does nothing.
    /// </summary>
    public void ToroCredits(float totalCredits, float credits)
    {
        if (totalCredits > GetComponent<Main>().save.totalToro && credits > 0)
        {
            AppMetrica.Instance.ReportEvent("offertoro_offers_completed");
            GetComponent<Main>().save.totalToro = totalCredits;
            ui.ShowOfferCongr(credits.ToString());
        }
    }
  /************* Toro offer wall *************/


    /************* AdMob Video *************/
    private void BannerView_OnAdLoaded(object sender, EventArgs e)
    {
        bannerView.Show();
    }

    /// <summary>
    /// Loads into the shared AdMob instance; called at start, after every close and after each
    /// failed load.
    /// </summary>
    private void RequestAdMobVideo()
    {
        string adUnitId = "YOUR_ADMOB_REWARDED_UNIT_ID";

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        adMobVideo.LoadAd(request, adUnitId);
    }


    /// <summary>
    /// Reloads at once so a video is ready next time; for an offer it records lastOffer, which
    /// starts the five-minute cooldown in CanShowVideoOffer.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        RequestAdMobVideo();

        if (itIsOffer)
        {
            gn.save.lastOffer = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Each failure schedules another load five seconds later, so retries continue until a load
    /// succeeds.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);

        StartCoroutine(TryLoadVideo());
    }

    /// <summary>
    /// Only raises the flag; Update reads it in the next frame and does the crediting.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("HandleRewardBasedVideoRewarded " + itIsOffer.ToString());
        showGoogleCongr = true;
        Debug.Log("Must show Congr");
    }

    /// <summary>
    /// Loads into bannerView; BannerView_OnAdLoaded shows it and BannerFailedToLoad handles
    /// failure.
    /// </summary>
    public void ShowBanners()
    {
        string adUnitId = "YOUR_ADMOB_SECOND_BANNER_UNIT_ID";

        Debug.Log("Show banneer");
       
        // create an empty ad request
        AdRequest request = new AdRequest.Builder().Build();

        // loading an Banner ad with the request
        bannerView.LoadAd(request);

    }


    /// <summary>
    /// The first failure waits five seconds through TryShowBanner and loads again; any later
    /// failure adds a StartApp banner at the bottom and destroys the AdMob banner.
    /// </summary>
    public void BannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
        if (!firtsTryShowBanner)
        {
            StartCoroutine(TryShowBanner());
            firtsTryShowBanner = true;
        }
        else
        {
            Debug.Log("show startapp banner");

            StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);

            bannerView.Destroy();
        }


    }

    /// <summary>
    /// Starts loading the interstitial and sets showNatAd; Update shows it once loaded.
    /// </summary>
    public void ShowNAtiveBanner()
    {
        Debug.Log("Show Native");

        string adUnitIdInt = "YOUR_ADMOB_NATIVE_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();
        
        // Load the interstitial with the request.
        intNatAd.LoadAd(request);
        showNatAd = true;
    }

    private IEnumerator TryShowBanner()
    {

        yield return new WaitForSeconds(5);

        ShowBanners();
    }

    private IEnumerator TryLoadVideo()
    {

        yield return new WaitForSeconds(5);

        RequestAdMobVideo();
    }



    /************* AdMob Video *************/









    /************* Multivideo *************/


    public void ShowVOffer()
    {
        sound.playClick();
        // Does nothing while spinScr.needShowVideo is set.
        if (!spinScr.needShowVideo)
        {
            // itIsOffer is assigned only after the call returns, so the check inside
            // ShowVideoOffer sees the earlier value; it stays true only if a video started.
            itIsOffer = ShowVideoOffer(true);
        }
    }
    /// <summary>
    /// Tries networks in rotation from offerVdPrioritet and returns true once one starts, leaving
    /// the counter on the next network. Example: counter 1, Vungle unavailable, AdColony null,
    /// Fyber cached: the counter moves to 2, then 3, Fyber starts and it becomes 4, which the next
    /// call wraps to 0. If nothing is ready the counter ends at 4 and false is returned; a call
    /// starting at 2 never tries AdMob or Vungle. isDouble true stamps lastOffer to start the
    /// cooldown.
    /// </summary>
    public bool ShowVideoOffer( bool isDouble)
        
    {

        Debug.Log("***Video offer***");

        // Must come before CanShowVideoOffer, which returns true at once when offerWithoutDouble
        // is set.
        offerWithoutDouble = !isDouble;

        if (itIsOffer)
        {
            AppMetrica.Instance.ReportEvent("video_offers");
        }

        Debug.Log(offerVdPrioritet);
        if (CanShowVideoOffer())
        {
            Debug.Log("***Video offer***");
            if (offerVdPrioritet > 3)
            {
                offerVdPrioritet = 0;
            }

            if (offerVdPrioritet == 0)
            {
                if (adMobVideo.IsLoaded())
                {
                    adMobVideo.Show();
                    offerVdPrioritet++;
                    if (isDouble) gn.save.lastOffer = DateTime.Now;
                    Debug.Log("admob_0");
                    return true;
                }
                else
                {
                    Debug.Log("admob_0+");
                    offerVdPrioritet++;
                }
            }
            if (offerVdPrioritet == 1)
            {
                if (Vungle.isAdvertAvailable(playsmentsVungle[0]))
                {
                    Vungle.playAd(playsmentsVungle[0]);
                    offerVdPrioritet++;
                    if (isDouble) gn.save.lastOffer = DateTime.Now;
                    Debug.Log("vungle_1");

                    return true;

                }
                else
                {
                    Debug.Log("vungle_1+");
                    offerVdPrioritet++;
                }
            }
            if (offerVdPrioritet == 2)
            {
                if (colonyAd != null)
                {
                    AdColony.Ads.ShowAd(colonyAd);
                    offerVdPrioritet++;
                    if (isDouble) gn.save.lastOffer = DateTime.Now;
                    Debug.Log("colony_2");
                    return true;
                }
                else
                {
                    Debug.Log("colony_2+");
                    offerVdPrioritet++;
                }
            }
            Debug.Log(fyberVideo);
            if (offerVdPrioritet == 3)
            {
                if (fyberVideo != null)
                {
                    offerVdPrioritet++;
                    if (isDouble) gn.save.lastOffer = DateTime.Now;
                    Debug.Log("fyber_3");
                    fyberVideo.Start();
                    // Cleared so the same Fyber ad is not started twice; OnAdFinished requests a
                    // new one.
                    fyberVideo = null;
                    return true;
                }
                else
                {
                    offerVdPrioritet++;
                    Debug.Log("fyber_3+");
                }
            }
            
            Debug.Log("Close1");
           
            return false;
        }
        Debug.Log("Close2");
        
       return false;
    }


    //Vungle
    public void OnInicializeVungle()
    {
        Debug.Log("Vungle inicialize");
    }

    /// <summary>
    /// Credits on a completed view or a call-to-action click: an offer shows the 500 dialog and
    /// stamps lastOffer, a spin video subtracts winPrizeSpin, a doubling video subtracts
    /// offerDouble. The flags are cleared whether or not the view counted.
    /// </summary>
    public void OnFinishedVideoVungle(string str, AdFinishedEventArgs arg)
    {
        if (arg.IsCompletedView || arg.WasCallToActionClicked)
        {
            // offerDoub excludes the other two cases, so a doubling video only subtracts
            // offerDouble.
            if(itIsOffer && !offerWithoutDouble&&!offerDoub)
            {
                ui.ShowOfferCongr("500");
                AppMetrica.Instance.ReportEvent("video_offers_completed");
                gn.save.lastOffer = DateTime.Now;
            }
        }

        if (arg.IsCompletedView || arg.WasCallToActionClicked)
        {
            if (offerWithoutDouble && !offerDoub)
            {
                gn.save.clicksNeed -= winPrizeSpin;
                winPrizeSpin = 0;
            }
        }

        if (arg.IsCompletedView || arg.WasCallToActionClicked)
        {
            if(offerDoub)
            {
                gn.save.clicksNeed -= offerDouble;
                offerDouble = 0;
            }
        }

        offerDoub = false;
        offerWithoutDouble = false;
        itIsOffer = false;

    }

    // Colony
    public void ColonyAdRequestInterstital(AdColony.InterstitialAd ad)
    {
        // ShowVideoOffer shows this ad when the rotation reaches index 2.
        Debug.Log("Colony Request");
        colonyAd = ad;
    }

    /// <summary>
    /// Runs when the AdColony ad closes: credits like the other finish callbacks, clears the flags
    /// and requests the next ad for the zone.
    /// </summary>
    public void ColonyEndVideo(AdColony.InterstitialAd ad)
    {
        Debug.Log("End Video");
        if (itIsOffer && !offerWithoutDouble)
        {
            AppMetrica.Instance.ReportEvent("video_offers_completed");
            ui.ShowOfferCongr("500");
        }

        if (offerWithoutDouble)
        {
            Debug.Log("offerWithoutDouble");
            gn.save.clicksNeed -= winPrizeSpin;
            winPrizeSpin = 0;
        }

        if(offerDoub)
        {
            Debug.Log("offerDoub");
            gn.save.clicksNeed -= offerDouble;
            offerDouble = 0;
        }

        Debug.Log("END COLONY");
        offerDoub = false;
        offerWithoutDouble = false;
        itIsOffer = false;
        Debug.Log("REQUEST");
        AdColony.Ads.RequestInterstitialAd(zoneIdColony[0]);
        
    }

    public void ColonyOnRewardedGrant(string zoneId, bool success, string name, int amount)
    {
        // ColonyEndVideo credits the video when it closes.
    }

    public void ColonyOpen(AdColony.InterstitialAd ad)
    {
        // Cleared on open so ShowVideoOffer cannot show an ad already playing; ColonyEndVideo
        // requests a replacement.
        colonyAd = null;

    }


    /// <summary>
    /// Spin videos always pass; otherwise the device must be online and more than five minutes must
    /// have passed since gn.save.lastOffer. Offline returns false without a toast.
    /// </summary>
    public bool CanShowVideoOffer()
    {

        if (offerWithoutDouble) return true;


        if (ui.ChechkInternet())
        {
            DateTime curTime = System.DateTime.Now;
            Debug.Log("Can show video");
           // A lastOffer older than that year, such as an unset default, is replaced by a fixed
           // earlier time so the span is large and the check passes.
           if(gn.save.lastOffer.Year<2017) gn.save.lastOffer = new DateTime(2017, 12, 10, 10, 10, 10);

            TimeSpan span = curTime - gn.save.lastOffer;
            Debug.Log("Can show video " + span.TotalMinutes.ToString());
            if (span.TotalMinutes > 5)
            {
                return true;
            }
            else
            {
                // The remaining time uses elapsed seconds truncated to whole seconds; after 3:20
                // the toast shows 1:40.
                toast.showToastOnUiThread("Crazy offer will be available in " + (TimeSpan.FromMinutes(5) - TimeSpan.FromSeconds((int)span.TotalSeconds)).ToString(@"m\:ss"));
                return false;
            }
        }
        return false;

    }

    /// <summary>
    /// Sums every reward in the batch and shows the dialog with the total only when online and
    /// above zero.
    /// </summary>
    private void MyOffersSDK_OnRewards(MyOffersRewards rewards)
    {
        if (ui.ChechkInternet())
        {
            Debug.Log("MyOffersSDK_OnRewards: " + JsonUtility.ToJson(rewards));
            int reward = 0;
            reward += rewards.getSumRewards();
            if (reward > 0)
            {
                ui.ShowOfferCongr(reward.ToString());
                AppMetrica.Instance.ReportEvent("myoffers_offers_completed");
            }
        }
    }

    /// <summary>
    /// The click sound plays only when online.
    /// </summary>
    public void showMyOffer()
    {
        if (ui.ChechkInternet())
        {
            sound.playClick();
            AppMetrica.Instance.ReportEvent("myoffers_offers_clicked");

            itIsOffer = true;
            MyOffersSDK.showOfferWall();
        }
    }
    /// <summary>
    /// Waits ten seconds, then requests another Fyber rewarded video.
    /// </summary>
    private IEnumerator TryLoadFyber()
    {

        yield return new WaitForSeconds(10);

        fyberRequesrVideo.Request();
    }

    /// <summary>
    /// Plays a gift video from the first ready network in fixed order AdMob, Vungle, Fyber, without
    /// the rotation counter or cooldown; nothing plays if none is ready.
    /// </summary>
    public void ShowAdMob()
    {
        AppMetrica.Instance.ReportEvent("gift_video");
        if (adMobVideo.IsLoaded())
        {
            adMobVideo.Show();
        }
        else if (Vungle.isAdvertAvailable(playsmentsVungle[0]))
        {
            Vungle.playAd(playsmentsVungle[0]);
        }
        else
        {
            if(fyberVideo != null)
            {
                fyberVideo.Start();
            }
        }
    }
    /************* Multivideo *************/


}
