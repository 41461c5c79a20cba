/*
 * Serves as the singleton entry point that host scenes call to open the offer screens, request
 * video offers, offer counts and credits, and show a loader or a toast. Start connects the loader
 * panel to RestClient's show and hide events and ISVideoAvailable to DelegateController's count
 * event. The wall openers set the current SDK type, pack it into a bundle with the update flag,
 * and ask ScreenController to show the earn screen. GetDeviceGeneration supplies the platform
 * string that every offer request sends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public class SDKInit : MonoBehaviour {
	//	VARIABLES 
	public Text toastText;
	public RestClient restClient;
	public GameObject loadingPanel;
	private static SDKInit _instance;
	//Getters
	public static SDKInit Instance { get { return _instance; } }

	void Awake()
	{
		// Instance is assigned in Awake so other scripts can use it from their own Start.
		_instance = this;
	}
	
	void Start () {
		// RestClient.Instance and DelegateController.Instance must already exist when this Start
		// runs.
		RestClient.Instance.ShowLoaderAction += ShowLoader;
		RestClient.Instance.HideLoaderAction += HideLoader;
		DelegateController.Instance.GetOffersCountAction += ISVideoAvailable;

	}

	/// <summary>
	/// Removes exactly the three handlers that Start adds.
	/// </summary>
	private void Destroy(){
		RestClient.Instance.ShowLoaderAction -= ShowLoader;
		RestClient.Instance.HideLoaderAction -= HideLoader;
		DelegateController.Instance.GetOffersCountAction -= ISVideoAvailable;
	}

	public void ShowLoader(){
		loadingPanel.gameObject.SetActive (true);
	}
	
	public void HideLoader(){
		loadingPanel.gameObject.SetActive (false);
	}

	// CALLING METHODS FROM SCENEs
	public void ShowOfferWall(){
		OTSDKType.Instance.SetCurrentSdkType (SDKType.OfferWall);
		Bundle bundle = new Bundle ();
		// EarnCoinzScreen.SetBundle reads these two keys: update true makes it fetch offers, and
		// the int is cast back to SDKType.
		bundle.addKey (Constants.ENABLE_UPDATE_EARN_COINZ, true);
		bundle.addKey (Constants.SDK_TYPE_BUNDLE, (int) OTSDKType.Instance.GetCurrentSdkType ());
		ScreenController.Instance.ShowScreen (ScreenController.EARN_COINZ_VIEW, bundle);
		DelegateController.Instance.OnOpenOfferWall ();
	}

	public void ShowRewardedVideo(){
		RestClient.Instance.GetVideoOffers (SDKType.RewardVideo, GetDeviceGeneration ());
	}

	public void ISVideoAvailable() {
		RestClient.Instance.GetOffersCount (GetDeviceGeneration ());
	}

	public void ShowNonIncentOfferWall(){
		// This opener also records EARN_COINZ_VIEW as ScreenController.startScreenName, which
		// ShowOfferWall does not.
		ScreenController.startScreenName = ScreenController.EARN_COINZ_VIEW;
		OTSDKType.Instance.SetCurrentSdkType (SDKType.NonIncentOffer);
		Bundle bundle = new Bundle ();
		bundle.addKey (Constants.ENABLE_UPDATE_EARN_COINZ, true);
		bundle.addKey (Constants.SDK_TYPE_BUNDLE, (int) OTSDKType.Instance.GetCurrentSdkType ());
		ScreenController.Instance.ShowScreen (ScreenController.EARN_COINZ_VIEW, bundle);
		DelegateController.Instance.OnOpenNonIncentWall ();
	}

	public void ShowVideo() {
		ScreenController.startScreenName =  ScreenController.VIDEO_SCREEN;
		// Only records the start screen and activates this object; no video request is made here.
		this.gameObject.SetActive (true);
	}

	public void GetOfferWallCredits(){
		RestClient.Instance.GetTotalCredits ();
	}

	public void ShowToast(string message)
	{
		// The older toast's coroutine is stopped so it cannot hide this one before its two seconds
		// pass.
		StopAllCoroutines ();
		StartCoroutine (ShowTostCoroutine (message));
	}

	/// <summary>
	/// The toast stays visible for two seconds and is then hidden.
	/// </summary>
	IEnumerator ShowTostCoroutine(string message)
	{
		toastText.text = message;
		toastText.gameObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		toastText.gameObject.SetActive (false);
	}

	/// <summary>
	/// Every offer, video and count request gets the fixed value "android".
	/// </summary>
	public static string GetDeviceGeneration(){
		return "android";
	}
}
