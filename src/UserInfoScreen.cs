/*
 * Shows the user's reward history list and a currency-named header, fetched through
 * RestClient.GetUserInfo. It follows the same lifecycle as the earn screen: SetBundle stores the
 * update flag, OnStartScreen subscribes to the result events and fetches when allowed, and
 * OnHideScreen unsubscribes. The result handler parses the JSON, keeps it for getUserInfo and
 * sizes the list. FirstCharToUpper is also used by EarnCoinzScreen for its button text.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Linq;
using System;
	
public class UserInfoScreen : BaseScreen
{
	/// <summary>
	/// Holds the last parsed response, returned by getUserInfo; it stays null until the first
	/// response.
	/// </summary>
	private UserInfoResponse mUserInfo;
	public LoopVerticalScrollRect userInfoVerticalScroll;
	public Text titleCoinz;
	public Text columnCoinz;
	public Text emptyText;
	public GameObject emptyPanel;
	public GameObject columnPanel;
	/// <summary>
	/// Keeps its last value when a bundle lacks the key, so a screen revealed without the key
	/// behaves as it did last time.
	/// </summary>
	private bool isAllowUpdate;

	private static UserInfoScreen _instance;
	public static UserInfoScreen Instance { get { return _instance; } }
	void Awake()
	{
		_instance = this;
	}

	public override void OnStartScreen ()
	{
		RestClient.Instance.GetUserInfoAction += OnGetUserInfoAction;
		RestClient.Instance.GetUserInfoActionErr += OnGetUserInfoActionErr;

		// When updates are allowed, everything is hidden until the response arrives; otherwise the
		// previous content stays.
		if (isAllowUpdate) {
			emptyPanel.gameObject.SetActive (false);
			titleCoinz.gameObject.SetActive (false);
			columnPanel.gameObject.SetActive (false);
			userInfoVerticalScroll.gameObject.SetActive (false);
			RestClient.Instance.GetUserInfo ();
		}
	}

	public override void OnHideScreen ()
	{
		RestClient.Instance.GetUserInfoAction -= OnGetUserInfoAction;
		RestClient.Instance.GetUserInfoActionErr -= OnGetUserInfoActionErr;
	}

	public override void SetBundle (Bundle bundles)
	{
		base.SetBundle (bundles);
		if (bundles != null && bundles.IsContainKey (Constants.ENABLE_UPDATE_USER_INFO)) {
			isAllowUpdate = bundles.getValueBool (Constants.ENABLE_UPDATE_USER_INFO);
			Debug.Log ("isAllowUpdate: " + isAllowUpdate);
		}
	}
		
	public void OnGetUserInfoAction(string response)
	{
		UserInfoResponse userInfo = JsonConvert.DeserializeObject<UserInfoResponse>(response);
		mUserInfo = userInfo;
		// With no results the empty panel shows, and the header and columns appear only when a
		// currency name exists.
		if (userInfo.response.results.Count == 0) {
			emptyPanel.gameObject.SetActive (true);
			if (userInfo.response.currency_name != null && !userInfo.response.currency_name.Equals (string.Empty)) {
				titleCoinz.gameObject.SetActive (true);
				columnPanel.gameObject.SetActive (true);
			}
		} else {
			emptyPanel.gameObject.SetActive (false);
			titleCoinz.gameObject.SetActive(true);
			columnPanel.gameObject.SetActive (true);
			userInfoVerticalScroll.gameObject.SetActive (true);
		}
		// Setting the count to zero clears stale cells; the list is then shown in both branches.
		userInfoVerticalScroll.SetTotalCount(userInfo.response.results.Count);
		userInfoVerticalScroll.gameObject.SetActive (true);
		// Runs for both branches; a null or empty currency_name leaves the titles unset.
		if (userInfo.response.currency_name != null && !userInfo.response.currency_name.Equals (string.Empty)) {
			columnCoinz.text = FirstCharToUpper(userInfo.response.currency_name);
			titleCoinz.text = "YOUR " + userInfo.response.currency_name.ToUpper();
		}
		SDKInit.Instance.HideLoader ();
	}

	public void OnGetUserInfoActionErr(string message)
	{
		print ("SomeMessage: " + message);
		if (message.Contains (UrlBuilder.URL)) {
			emptyText.text = Constants.NO_INTERNET_CONNECTION;
		} else {
			emptyText.text = Constants.NO_ITEMS_AVAILABLE;
		}
		emptyPanel.gameObject.SetActive (true);
	}

	public UserInfoResponse getUserInfo()
	{
		return mUserInfo;
	}

	#region CLICK LISTENERS
	public void CloseClick()
	{
		// Passes ENABLE_UPDATE_EARN_COINZ false, the key EarnCoinzScreen.SetBundle reads to decide
		// whether to fetch offers again.
		Bundle bundle = new Bundle (Constants.ENABLE_UPDATE_EARN_COINZ, false);
		ScreenController.Instance.HideCurrentScreen (bundle);
	}

	#endregion

	/// <summary>
	/// Throws ArgumentException on null or empty input; otherwise only the first character is
	/// upper-cased, so "coinz" becomes "Coinz" and "cOINZ" becomes "COINZ".
	/// </summary>
	public static string FirstCharToUpper(string input)
	{
		if (String.IsNullOrEmpty (input)) 
		{
			throw new ArgumentException("ARGH!");
		}

		char first = input.First ();
		return first.ToString().ToUpper() + input.Substring(1);
	}

	public void OnTapToRepaet(){
		RestClient.Instance.GetUserInfo ();
	}
}
