// Stand-in for the offer server (an ad service): answers from JSON files in the OFFERWALL_DATA_DIR folder, no network.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class RestClient : MonoBehaviour
{
	static RestClient _instance;
	public static RestClient Instance { get { return _instance; } }

	public Action ShowLoaderAction, HideLoaderAction;
	public Action<string> GetOffersAction, GetOffersActionErr, GetUserInfoAction, GetUserInfoActionErr;
	float reportedCredits;

	void Awake()
	{
		_instance = this;
	}

	static string DataFile(string name)
	{
		return Path.Combine(Environment.GetEnvironmentVariable("OFFERWALL_DATA_DIR") ?? "", name);
	}

	static bool Offline
	{
		get { return Application.internetReachability == NetworkReachability.NotReachable; }
	}

	/// <summary>Answers on a later frame with the file's text, or an error; the loader shows meanwhile.</summary>
	void Request(string file, Action<string> answer, Action<string> error)
	{
		if (ShowLoaderAction != null) ShowLoaderAction();
		Engine.Later(() => {
			if (HideLoaderAction != null) HideLoaderAction();
			string message = null;
			if (Offline) message = "Unable to resolve host " + UrlBuilder.URL;
			else if (!File.Exists(DataFile(file))) message = "Server error 500";
			if (message == null) answer(File.ReadAllText(DataFile(file)));
			else if (error != null) error(message);
		});
	}

	static List<OffersResponse.Offer> VideoOffers(string json)
	{
		return JsonConvert.DeserializeObject<OffersResponse>(json).response.offers.FindAll(o => !string.IsNullOrEmpty(o.video_url));
	}

	public void GetOffers(SDKType type, string device)
	{
		Request(type + ".json", a => { if (GetOffersAction != null) GetOffersAction(a); }, e => { if (GetOffersActionErr != null) GetOffersActionErr(e); });
	}

	public void GetUserInfo()
	{
		Request("UserInfo.json", a => { if (GetUserInfoAction != null) GetUserInfoAction(a); }, e => { if (GetUserInfoActionErr != null) GetUserInfoActionErr(e); });
	}

	/// <summary>Opens the video screen with the first offer that has a video.</summary>
	public void GetVideoOffers(SDKType type, string device)
	{
		Request(type + ".json", json => {
			List<OffersResponse.Offer> offers = VideoOffers(json);
			if (offers.Count == 0) return;
			Bundle bundle = new Bundle(Constants.OFFER_BUNDLE_KEY, offers[0]);
			bundle.addKey(Constants.VIDEO_TYPE_BUNDLE_KEY, (int)type);
			ScreenController.Instance.ShowScreen(ScreenController.VIDEO_SCREEN, bundle);
		}, Debug.Log);
	}

	public void GetOffersCount(string device)
	{
		Request(SDKType.RewardVideo + ".json", json => Debug.Log("video offers: " + VideoOffers(json).Count), Debug.Log);
	}

	/// <summary>Sums the credit history and reports it with what came since the last report.</summary>
	public void GetTotalCredits()
	{
		Request("UserInfo.json", json => {
			float total = 0;
			foreach (UserInfoResponse.Result r in JsonConvert.DeserializeObject<UserInfoResponse>(json).response.results) total += r.amount;
			float credits = total - reportedCredits;
			reportedCredits = total;
			if (DelegateController.Instance.CreditedOWAction != null) DelegateController.Instance.CreditedOWAction(total, credits);
		}, Debug.Log);
	}

	public void SendImpressions(string offerId, SDKType type)
	{
		Send("impression " + offerId + " " + type);
	}

	public void SendEvent(string offerId, string eventName)
	{
		Send("event " + offerId + " " + eventName);
	}

	public void SendMissing(string email, string description, string offerId, string secondaryKey, List<Texture2D> textures)
	{
		string sizes = string.Join(",", textures.ConvertAll(t => t.bytes == null ? 0 : t.bytes.Length));
		Send("missing " + offerId + " " + secondaryKey + " " + email + " \"" + description + "\" screenshots " + sizes);
	}

	/// <summary>What is sent is appended to sent.log in the data folder.</summary>
	static void Send(string line)
	{
		if (Offline) Debug.Log("Unable to resolve host " + UrlBuilder.URL);
		else File.AppendAllText(DataFile("sent.log"), line + "\n");
	}
}
