/*
 * Plays an offer's video in landscape with VideoTexturePlayer and afterwards shows a banner or
 * opens the offer URL. SetBundle must supply the offer and SDK type before OnStartScreen, which
 * loads offer.video_url. The player events run in order: OnReady starts playback,
 * OnFirstFrameReady hides the loader and loads the banner images, and OnPlayEnd reports the
 * impression and event and pays any video reward. OnHideScreen removes the handlers that
 * OnStartScreen adds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class VideoScreen : BaseScreen
{
	public GameObject rawImage;
	public VideoTexturePlayer mediaPlayer;
	public RawImage iconImage;
	public RawImage bannerImage;
	public Text iconText;
	public GameObject bannerPanel;
	public GameObject hiderImage;
	public GameObject closeBtn;
	/// <summary>
	/// Comes from SetBundle and must be set before OnStartScreen reads video_url.
	/// </summary>
	private OffersResponse.Offer offer;
	private SDKType sdkType;
	public bool isStartCall;

	public override void OnStartScreen ()
	{
		hiderImage.SetActive (true);
		bannerPanel.gameObject.SetActive (false);
		mediaPlayer.gameObject.SetActive (true);
		if (Screen.orientation != ScreenOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		// The loader stays up until the first frame arrives or an error closes the screen.
		SDKInit.Instance.ShowLoader ();
		hiderImage.SetActive (false);
		mediaPlayer.Load(offer.video_url);
		rawImage.SetActive (false);
		// Handlers are added on each start and removed in OnHideScreen; without that removal, a
		// second start would run each handler twice.
		mediaPlayer.OnEnd += OnPlayEnd;
		mediaPlayer.OnReady += OnReady;
		mediaPlayer.OnVideoFirstFrameReady += OnFirstFrameReady;
		mediaPlayer.OnVideoError += OnVideoError;
		Debug.Log ("video_url: " + offer.video_url);

		ShowCloseBtnForRVIOS ();
	}

	void Start(){
		ShowCloseBtnForRVIOS ();
	}
	
	public override void OnHideScreen ()
	{
		mediaPlayer.OnEnd -= OnPlayEnd;
		mediaPlayer.OnReady -= OnReady;
		mediaPlayer.OnVideoFirstFrameReady -= OnFirstFrameReady;
		mediaPlayer.OnVideoError -= OnVideoError;
	}

	public override void SetBundle (Bundle bundles)
	{
		// Expects a non-null bundle that has both keys.
		offer = (OffersResponse.Offer) bundles.getValueObject (Constants.OFFER_BUNDLE_KEY);
		sdkType = (SDKType) bundles.getValueInt (Constants.VIDEO_TYPE_BUNDLE_KEY);
	}

	public void OnReady() {
		mediaPlayer.Play ();
	}

	public void OnFirstFrameReady() {
		SDKInit.Instance.HideLoader ();
		rawImage.SetActive (true);
		InitBannerView ();
	}

	public void OnPlayEnd() {
		mediaPlayer.Stop ();
		RestClient.Instance.SendImpressions (offer.offer_id, sdkType);
		SendEventLog ();
		// AutoRedirectToClick
		if (offer.CPV_auto_redirect == 1) {
			OnBannerClick ();
		} else if(offer.rv_auto_redirect == 1){
			OnBannerClick ();
		} else {
			bannerPanel.gameObject.SetActive (true);
			mediaPlayer.gameObject.SetActive (false);
		}
		if (sdkType == SDKType.RewardVideo) {
			// A missing or unparsable amount pays 0; the string "25" pays 25.0.
			double amount = 0;
			if (offer.amount != null) {
				double.TryParse (offer.amount,out amount);
			}
			DelegateController.Instance.OnVideoRewarded (amount);
		}
	}

	public void OnVideoError (VideoTexturePlayer.MEDIAPLAYER_ERROR errorCode,VideoTexturePlayer.MEDIAPLAYER_ERROR errorCodeExtra){
		// Any player error closes the screen just as the close button does.
		SDKInit.Instance.HideLoader ();
		OnCloseClick ();
	}

	public void InitBannerView() {
		StartCoroutine(LoadImage(offer.image_url, iconImage));
		StartCoroutine(LoadImageBanner(offer.banner_url, bannerImage));
		iconText.text = offer.offer_name;
	}

	#region CLICK LISTENERS
	public void OnCloseClick()
	{	
		// RewardVideo hides the screen; OfferWall returns to the earn screen with updates off so
		// the list is not fetched again; other types only reset orientation and the hider.
		isStartCall = false; 
		hiderImage.SetActive (true);
		Screen.orientation = ScreenOrientation.Portrait;
		if (sdkType == SDKType.RewardVideo) {
			ScreenController.Instance.HideCurrentScreen ();
		} else if(sdkType == SDKType.OfferWall) {
			Bundle bundle = new Bundle (Constants.ENABLE_UPDATE_EARN_COINZ, false);
			ScreenController.Instance.ShowScreen (ScreenController.EARN_COINZ_VIEW, bundle);
		}
	}

	/// <summary>
	/// Does the same navigation as OnCloseClick after a 0.1 second wait.
	/// </summary>
	IEnumerator CheckPortraitMode() {

		yield return new WaitForSeconds (0.1f);
		if (sdkType == SDKType.RewardVideo) {
			ScreenController.Instance.HideCurrentScreen ();
		} else if(sdkType == SDKType.OfferWall) {
			Bundle bundle = new Bundle (Constants.ENABLE_UPDATE_EARN_COINZ, false);
			ScreenController.Instance.ShowScreen (ScreenController.EARN_COINZ_VIEW, bundle);
		}


	}



	public void OnReloadClick()
	{	
		mediaPlayer.Pause ();
		// Seeking to 0 between pause and play restarts the video from the beginning.
		mediaPlayer.SeekTo (0);
		mediaPlayer.Play ();
	}

	IEnumerator LoadImage(string fullFileName, RawImage image)
	{
		WWW www = new WWW (fullFileName);
		yield return www;
		Texture2D imgTexture = new Texture2D (1,1); 
		www.LoadImageIntoTexture (imgTexture);
		image.texture = imgTexture;
	}

	IEnumerator LoadImageBanner(string fullFileName, RawImage image)
	{
		WWW www = new WWW (fullFileName);
		yield return www;
		Texture2D imgTexture = new Texture2D (1,1); 
		www.LoadImageIntoTexture (imgTexture);
		image.texture = imgTexture;
	}

	public void OnBannerClick()
	{
		// The [USER_ID] placeholder is replaced with the user id; a null url or user id leaves the
		// url unchanged.
		string url = NormalizeURL(offer.offer_url, OTOfferWallSettings.Instance.GetUserId());
		// Query parameters join offer_url's own query string with "&", or start one with "?".
		url = url + (url.Contains ("?") ? "&" : "?") + "gaid=" + SystemInfo.deviceUniqueIdentifier;
		// For example, "offer?a=1" becomes "offer?a=1&gaid=<id>&playVideo=0", and "offer" becomes
		// "offer?gaid=<id>&playVideo=0".
		url = url + "&playVideo=0";
		hiderImage.SetActive (true);
		Application.OpenURL (url);
		OnCloseClick ();
	}

	private string NormalizeURL(string url, string userId)
	{
		if (url == null || userId == null)
		{
			return url;
		}
		return url.Replace("[USER_ID]", userId);
	}
	#endregion

	private void SendEventLog()
	{
		SDKInit.Instance.restClient.SendEvent (offer.offer_id, Constants.FINISH_VIDEO_LOG_EVENT);
	}

	public void ChangeOrientation()
	{
		// Toggles the orientation: anything other than portrait goes to portrait, and portrait
		// goes to LandscapeLeft.
		if (Screen.orientation != ScreenOrientation.Portrait)
		{
			Screen.orientation = ScreenOrientation.Portrait;
		}
		else
		if (Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			ForceLandscapeLeft();
		}
	}

	public void ForceLandscapeLeft()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	// Switches the orientation three times, waiting for each change, before reloading the video.
	IEnumerator ForceAndFixLandscape()
	{
		ScreenOrientation prev = ScreenOrientation.Portrait;

		for (int i = 0; i < 3; i++) {
			// Because prev starts as Portrait, the orientation goes landscape, portrait,
			// landscape; each step waits until the reported orientation actually changes.
			Screen.orientation = prev != ScreenOrientation.Portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			yield return new WaitWhile (()=>prev==Screen.orientation);
			prev = Screen.orientation;
			yield return new WaitForSeconds (0.1f);
		}
		bannerPanel.gameObject.SetActive (false);
		mediaPlayer.gameObject.SetActive (true);
		hiderImage.SetActive (false);
		SDKInit.Instance.ShowLoader ();
		mediaPlayer.Load(offer.video_url);
	}

	private void ShowCloseBtnForRVIOS(){
	}
}
