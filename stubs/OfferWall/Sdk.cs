// Stand-in for the offer-wall SDK's missing parts, written from the screens that call them: bundles, settings, screens.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Bundle
{
	readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public Bundle() { }
	public Bundle(string key, object value) { addKey(key, value); }

	public void addKey(string key, object value) { values[key] = value; }
	public bool IsContainKey(string key) { return values.ContainsKey(key); }
	public bool getValueBool(string key) { return (bool)values[key]; }
	public int getValueInt(string key) { return (int)values[key]; }
	public object getValueObject(string key) { return values[key]; }
}

public static class Constants
{
	public const string EARN_COINZ_VIEW = "EarnCoinzView";
	public const string ENABLE_UPDATE_EARN_COINZ = "enable_update_earn_coinz";
	public const string ENABLE_UPDATE_USER_INFO = "enable_update_user_info";
	public const string SDK_TYPE_BUNDLE = "sdk_type";
	public const string OFFER_BUNDLE_KEY = "offer";
	public const string VIDEO_TYPE_BUNDLE_KEY = "video_type";
	public const string NO_ITEMS_AVAILABLE = "No items available";
	public const string NO_INTERNET_CONNECTION = "No internet connection";
	public const string FINISH_VIDEO_LOG_EVENT = "finish_video";
}

public enum SDKType { OfferWall, RewardVideo, NonIncentOffer, RVCallBack }

public class OTSDKType
{
	static OTSDKType instance;
	public static OTSDKType Instance { get { return instance ?? (instance = new OTSDKType()); } }
	SDKType current;

	public void SetCurrentSdkType(SDKType type) { current = type; }
	public SDKType GetCurrentSdkType() { return current; }
}

public class OTOfferWallSettings
{
	static OTOfferWallSettings instance;
	public static OTOfferWallSettings Instance { get { return instance ?? (instance = new OTOfferWallSettings()); } }
	string userId;

	public void configInit(string appId, string secretKey, string userId)
	{
		this.userId = userId;
	}

	public string GetUserId() { return userId; }
}

public static class UrlBuilder
{
	/// <summary>The offer server's base address; no request leaves this machine (see RestClient).</summary>
	public const string URL = "https://offerwall.invalid/api/";
}

public class DelegateController
{
	static DelegateController instance;
	public static DelegateController Instance { get { return instance ?? (instance = new DelegateController()); } }

	public Action CloseOWAction;
	public Action<float, float> CreditedOWAction;
	public Action GetOffersCountAction;
	/// <summary>What the last rewarded video reported.</summary>
	public double videoReward;

	/// <summary>The SDK is ready: it asks whether video offers are available.</summary>
	public void Create()
	{
		if (GetOffersCountAction != null) GetOffersCountAction();
	}

	public void OnOpenOfferWall() { Debug.Log("offer wall opened"); }
	public void OnOpenNonIncentWall() { Debug.Log("free apps opened"); }

	public void OnCloseOfferWall()
	{
		if (CloseOWAction != null) CloseOWAction();
	}

	public void OnCloseNonIncentWall() { Debug.Log("free apps closed"); }

	public void OnVideoRewarded(double amount)
	{
		videoReward = amount;
		Debug.Log("video rewarded " + amount);
	}
}

public class BaseScreen : MonoBehaviour
{
	public virtual void OnStartScreen() { }
	public virtual void OnHideScreen() { }
	public virtual void SetBundle(Bundle bundle) { }
}

/// <summary>The screens are its children, found by name; the shown ones are kept on a stack.</summary>
public class ScreenController : MonoBehaviour
{
	public static string startScreenName;
	public const string EARN_COINZ_VIEW = Constants.EARN_COINZ_VIEW;
	public const string VIDEO_SCREEN = "VideoScreen";
	static ScreenController _instance;
	public static ScreenController Instance { get { return _instance; } }
	readonly List<BaseScreen> stack = new List<BaseScreen>();

	void Awake()
	{
		_instance = this;
	}

	public void ShowScreen(string name, Bundle bundle)
	{
		if (stack.Count > 0) stack[stack.Count - 1].OnHideScreen();
		foreach (BaseScreen s in stack) s.gameObject.SetActive(false);
		stack.Clear();
		Push(name, bundle);
	}

	/// <summary>The covered screen stays visible.</summary>
	public void ShowScreenOver(string name, Bundle bundle)
	{
		if (stack.Count > 0) stack[stack.Count - 1].OnHideScreen();
		Push(name, bundle);
	}

	public void HideCurrentScreen()
	{
		HideCurrentScreen(null);
	}

	public void HideCurrentScreen(Bundle bundle)
	{
		if (stack.Count == 0) return;
		BaseScreen top = stack[stack.Count - 1];
		stack.RemoveAt(stack.Count - 1);
		top.OnHideScreen();
		top.gameObject.SetActive(false);
		if (stack.Count > 0) Begin(stack[stack.Count - 1], bundle);
	}

	void Push(string name, Bundle bundle)
	{
		foreach (Transform child in transform.children)
			if (child.gameObject.name == name && child.GetComponent<BaseScreen>() != null)
			{
				BaseScreen screen = child.GetComponent<BaseScreen>();
				stack.Add(screen);
				screen.gameObject.SetActive(true);
				Begin(screen, bundle);
				return;
			}
		Debug.Log("no screen " + name);
	}

	static void Begin(BaseScreen screen, Bundle bundle)
	{
		screen.SetBundle(bundle);
		screen.OnStartScreen();
	}
}

public class OffersResponse
{
	public Response response;

	public class Response
	{
		public string currency_name;
		public List<Offer> offers;
	}

	public class Offer
	{
		public string offer_id, offer_name, offer_url, video_url, image_url, banner_url, amount;
		public int CPV_auto_redirect, rv_auto_redirect;
	}
}

public class UserInfoResponse
{
	public Response response;

	public class Response
	{
		public string currency_name;
		public List<Result> results;
	}

	public class Result
	{
		public string offer_id, offer_name;
		public float amount;
	}
}

public class ErrClass
{
	public string error_desc;
}

/// <summary>Stand-in for a UI list library: it keeps its cell prefab's name and its count of cells.</summary>
public class LoopVerticalScrollRect : MonoBehaviour
{
	public string prefabName;
	public int totalCount;

	public void ClearCells() { totalCount = 0; }
	public void SetTotalCount(int count) { totalCount = count; }
}
