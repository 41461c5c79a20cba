/*
 * Shows a scrolling list of offers fetched through RestClient, styled either as an offer wall or
 * as a non-incentive list. SetBundle stores the update flag and SDK type, and OnStartScreen reads
 * both. OnStartScreen subscribes to the client's result and error events and, when updates are
 * allowed, hides the UI and requests offers. OnGetOffersAction parses the JSON, keeps it for
 * getOffers, sizes the list and sets the titles. OnHideScreen removes the handlers, and errors
 * show the empty panel with a message chosen by the error text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class EarnCoinzScreen : BaseScreen
{
	/// <summary>
	/// The cell prefab is chosen by SDK type in SetUIBySDKType, and the cell count comes from each
	/// response.
	/// </summary>
	public LoopVerticalScrollRect offersVerticalScroll;
	public Text EarnCoinzTitleText;
	public Text MyCoinzBtnText;
	public Text emptyText;
	public GameObject emptyPanel;
	public GameObject offerWallBottomPanel;
	public GameObject nonIncentBottomPanel;
	
	/// <summary>
	/// Holds the last parsed response returned by getOffers; it stays null until the first
	/// successful response.
	/// </summary>
	private OffersResponse mOffers;
	/// <summary>
	/// Set by SetBundle or setAllowUpdate; when false, OnStartScreen only subscribes and keeps the
	/// list already shown.
	/// </summary>
	private bool isAllowUpdate;
	private SDKType sdkType;

	private static EarnCoinzScreen _instance;
	public static EarnCoinzScreen Instance { get { return _instance; } }
	void Awake()
	{
		_instance = this;
	}

	public override void OnStartScreen ()
	{
		// These handlers are added on every start and removed in OnHideScreen; without that
		// removal, reopening the screen would run each handler more than once per response.
		RestClient.Instance.GetOffersAction += OnGetOffersAction;
		RestClient.Instance.GetOffersActionErr += OnGetOffersActionErr;

		if (isAllowUpdate)
		{
			SetUIBySDKType ();
			offersVerticalScroll.ClearCells(); 
			emptyPanel.gameObject.SetActive (false);
			EarnCoinzTitleText.gameObject.SetActive (false);
            MyCoinzBtnText.gameObject.SetActive (false);
			offersVerticalScroll.gameObject.SetActive (false);


			offersVerticalScroll.ClearCells(); 
			// The result comes back through the handlers subscribed above, not as a return value.
			RestClient.Instance.GetOffers (sdkType, SDKInit.GetDeviceGeneration ());
			RestClient.Instance.SendImpressions (string.Empty, sdkType);
		}
	}

	public override void OnHideScreen ()
	{
		RestClient.Instance.GetOffersAction -= OnGetOffersAction;
		RestClient.Instance.GetOffersActionErr -= OnGetOffersActionErr;
	}

	public override void SetBundle (Bundle bundles)
	{
		if (bundles != null) {
			// A missing key leaves the previous value in place, so a bundle without it keeps the
			// last state.
			if (bundles.IsContainKey (Constants.ENABLE_UPDATE_EARN_COINZ)) {
				isAllowUpdate = bundles.getValueBool (Constants.ENABLE_UPDATE_EARN_COINZ);
			}
			if (bundles.IsContainKey (Constants.SDK_TYPE_BUNDLE)) {
				// The int comes from SDKInit, which casts the SDKType enum when it builds the
				// bundle.
				sdkType = (SDKType) bundles.getValueInt (Constants.SDK_TYPE_BUNDLE);
			}
		}
	}

	void SetUIBySDKType(){
		// RewardVideo and RVCallBack leave the prefab name and both bottom panels as they were.
		switch (sdkType) {
		case SDKType.OfferWall:
			offersVerticalScroll.prefabName = "EarnCoinzItem";
			offerWallBottomPanel.SetActive (true);
			nonIncentBottomPanel.SetActive (false);
			break;
		case SDKType.RewardVideo:
			break;
		case SDKType.NonIncentOffer:
			offersVerticalScroll.prefabName = "NonIncentItem";
			offerWallBottomPanel.SetActive (false);
			nonIncentBottomPanel.SetActive (true);
			break;
		case SDKType.RVCallBack:
			break;
		}
	}
		
	public void OnGetOffersAction(string response)
	{
		
		// An error body is detected by substring before full parsing and is read with JsonUtility
		// into ErrClass; the loader is hidden here because the success path below does not run.
		if(response.Contains("error_desc")){
			ErrClass err = JsonUtility.FromJson<ErrClass>(response);
			OnGetOffersActionErr (err.error_desc);
			SDKInit.Instance.HideLoader ();
			return;
		}

		OffersResponse offers = JsonConvert.DeserializeObject<OffersResponse>(response);
		mOffers = offers;
		// With zero offers the titles stay hidden, as OnStartScreen left them, and only the empty
		// panel shows.
		if (offers.response.offers.Count == 0) {
			emptyText.text = Constants.NO_ITEMS_AVAILABLE;
			emptyPanel.gameObject.SetActive (true);
		} else {
			emptyPanel.gameObject.SetActive (false);
			EarnCoinzTitleText.gameObject.SetActive (true);
			MyCoinzBtnText.gameObject.SetActive (true);
		}
		// Called even for zero offers, so old cells are replaced by an empty list.
		offersVerticalScroll.SetTotalCount(offers.response.offers.Count);

		if (sdkType == SDKType.OfferWall) {
			string currency = offers.response.currency_name;
			// A currency_name of "coinz" gives "My Coinz" and "EARN COINZ"; FirstCharToUpper
			// throws on a null or empty name.
			MyCoinzBtnText.text = "My " +  UserInfoScreen.FirstCharToUpper(currency);
			EarnCoinzTitleText.text = "EARN " + currency.ToUpper();
		} else if (sdkType == SDKType.NonIncentOffer) {
			EarnCoinzTitleText.text = "TRY FREE APPS";
		}


		offersVerticalScroll.gameObject.SetActive (true);
		SDKInit.Instance.HideLoader ();
	}

	public void OnGetOffersActionErr(string message)
	{
		// An error message that contains the base URL is shown as a connection failure; any other
		// message is shown as no items.
		if (message.Contains (UrlBuilder.URL)) {
			emptyText.text = Constants.NO_INTERNET_CONNECTION;
		} else {
			emptyText.text = Constants.NO_ITEMS_AVAILABLE;
		}
		emptyPanel.gameObject.SetActive (true);
	}
	public OffersResponse getOffers(){
		return mOffers;
	}

	public void setAllowUpdate(bool isAllow){
		isAllowUpdate = isAllow;
	}
	#region CLICK LISTENERS
	public void OnMyCoinzClick()
	{
		Bundle bundle = new Bundle (Constants.ENABLE_UPDATE_USER_INFO, true);
		ScreenController.Instance.ShowScreenOver ("UserInfoScreen", bundle);
	}

	/// <summary>
	/// Retries only the offers request; it sends no impression and does not reset the UI.
	/// </summary>
	public void OnTapToRepaet(){
		RestClient.Instance.GetOffers (sdkType, SDKInit.GetDeviceGeneration ());
	}

	public void HideCurrentScreen()
	{
		// The screen is hidden first, then the close callback matching the current SDK type runs;
		// other types fire no callback.
		ScreenController.Instance.HideCurrentScreen ();
		if (sdkType == SDKType.OfferWall) {
			DelegateController.Instance.OnCloseOfferWall ();
		} else if(sdkType == SDKType.NonIncentOffer){
			DelegateController.Instance.OnCloseNonIncentWall ();
		}
	}

	#endregion
}
