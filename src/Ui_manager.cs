/*
 * Runs the panels of the main clicker screen. Every handler reads and writes the shared save
 * record held by the Main component on the same object. Actions that need the network go through
 * ChechkInternet, which refuses while the tutorial runs and opens the InternetCheck panel when
 * offline. Update watches the remaining click balance and opens the redeem screen when it reaches
 * zero. WinR and ShowWinRed hold that back for six seconds through the WInNow flag. A successful
 * redeem stores the email and card index, resets the balance and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class Ui_manager : MonoBehaviour {

	public GameObject blackIm;
	public GameObject settings, Faq;

	public GameObject BoostTm;
	public GameObject BoostButton;

	public GameObject DailyReward;

	public GameObject ExitMenu;
	public GameObject InternetCheck;

	public GameObject[] cards;
	public GameObject checkUi, emailText, InputText;
	public GameObject redeemUI;
	/// <summary>
	/// Index of the card picked in the current redeem session, -1 until SelectCards runs. SaveCards
	/// and WinRedeem copy it into the save, and only when it is 0 or more.
	/// </summary>
	private int selectedCardNow = -1;

    public GameObject selectedCard;

	public GameObject offerCongr;
	public GameObject winMessage;
	public GameObject winCanvas;
	public GameObject spin;

	/// <summary>
	/// Clicks from the last ShowOfferCongr, which DoubleWin passes to the ad component.
	/// </summary>
	private int winsClick;

	/// <summary>
	/// Seconds left on the x2 boost; BoostTimer lowers it each frame.
	/// </summary>
	private float boostTimer;
	void Start () {

		// Any saved index of 0 or more is a chosen card, as in ShowRedeem.
		if(GetComponent<Main>().save.checkCard >= 0)
			selectedCard = cards[GetComponent<Main>().save.checkCard];

		Debug.Log("CLICKS " + GetComponent<Main>().save.clicksNeed);
	}

	/// <summary>
	/// True during the six-second wait in ShowWinRed, so that Update does not open the redeem
	/// screen early.
	/// </summary>
	private bool WInNow;
	void Update () {

		// The activeSelf check stops re-entry once the redeem panel is open. If ShowRedeem is
		// refused, redeemUI stays closed and this branch runs again on the next frame.
		if(GetComponent<Main>().save.clicksNeed <= 0 && !redeemUI.activeSelf && !WInNow)
		{
			winCanvas.SetActive(true);

			ShowRedeem();

			print("SHOW");
		}
	}

	public void SHowSpin()
	{
			// Saves before the spin scene replaces the current one, so the current save data is
			// written first.
			if(ChechkInternet())
	{
					GetComponent<SoundManager>().playClick();

				GetComponent<Main>().SaveData();
		
		SceneManager.LoadScene("spin");
	}
	}

	public void ShowFAQ()
	{
			GetComponent<SoundManager>().playClick();
		Faq.SetActive(true);
	}

	public void HideFaq()
	{
			GetComponent<SoundManager>().playClick();
		Faq.SetActive(false);
	}

	public void ShowSettings()
	{
	// Settings cannot open while the tutorial is showing.
	if(GetComponent<tutorial>().showTut)
	return;

	GetComponent<SoundManager>().playClick();
		settings.SetActive(true);
		blackIm.SetActive(true);
	}

	public void HideSettings()
	{
	GetComponent<SoundManager>().playClick();
		settings.SetActive(false);
		blackIm.SetActive(false);
	}

	public void AppTour()
	{
	GetComponent<SoundManager>().playClick();
		// HideSettings plays its own click, so this path plays two.
		HideSettings();
		GetComponent<tutorial>().ShowZeroTut();
	}

	/// <summary>
	/// Kept between calls; it goes back to false only when a video offer succeeds.
	/// </summary>
	private bool canBoost;
	public void BoostStart()
	{
			if(ChechkInternet())
		{
			GetComponent<SoundManager>().playClick();
			var currDate = DateTime.Now;

			var lastBoost = GetComponent<Main>().save.lastBoost;

			print(currDate);
			print(lastBoost);

			print((currDate-lastBoost).TotalMinutes);

			// minutes changes only when a boost already happened on the same day; the wait message
			// uses it.
			int minutes = 15;

			// A year of 2016 or earlier, such as an unset DateTime with year 1, counts as never
			// boosted, so the boost is allowed.
			if(lastBoost.Year > 2016)
			{
				// A different day of the month allows the boost at once. On the same day it needs
				// more than 15 minutes: with lastBoost 10:00, a call at 10:20 gives 20 and is
				// allowed, while 10:10 gives 10 and is refused.
				if(currDate.Day != lastBoost.Day)
				{
					canBoost = true;
				}
				else
				{
				minutes = (int)(currDate-lastBoost).TotalMinutes;

				if(minutes > 15)
				 canBoost = true;
			}
			}
			else canBoost = true;

			if(canBoost)
			{
					// The boost starts only when the ad component reports that the video offer was
					// shown.
					if(GetComponent<Main>().ad.ShowVideoOffer(false))
{
				canBoost = false;
				BoostTm.SetActive(true);
				BoostButton.SetActive(false);

				// Doubles Main's boostCoof for 59 seconds; BoostTimer sets it back to 1.
				GetComponent<Main>().boostCoof = 2;
				boostTimer = 59;
				// lastBoost is stored one minute ahead, at about the end of the boost, so the
				// 15-minute cooldown counts from there.
				GetComponent<Main>().save.lastBoost = DateTime.Now.AddMinutes(1);

				StartCoroutine(BoostTimer());
				}
				else
				{
				GetComponent<ShowToast>().showToastOnUiThread("Please wait for server connection");
				}
			}
			else
			{
				// Example: 5 minutes 20 seconds since lastBoost gives 14-5 and 60-20, shown as
				// 09:40.
				string messae = "Boost x2 will be available in " + (14-minutes).ToString("00") + ":" + (60-(currDate-lastBoost).Seconds).ToString("00") + " minutes";

				GetComponent<ShowToast>().showToastOnUiThread(messae);
			}
		}
	}

	IEnumerator BoostTimer()
	{
		// The first child of BoostTm holds the countdown label.
		Text text = BoostTm.transform.GetChild(0).GetComponent<Text>();

		while(boostTimer > 0)
		{
			// Uses scaled deltaTime, so the countdown stops while Time.timeScale is 0.
			boostTimer -= Time.deltaTime;

			// Example: 12.6 seconds left rounds to 13 and shows 0:13.
			text.text = "0:" + Mathf.RoundToInt(boostTimer).ToString("00");

			yield return null;
		}

		BoostTm.SetActive(false);
		BoostButton.SetActive(true);

		GetComponent<Main>().boostCoof = 1;
	}

	public void ShowDeilyRew(int clicks)
	{

		GetComponent<SoundManager>().playClick();
	DailyReward.SetActive(true);
		// Child 2 of the DailyReward panel holds the message text.
		DailyReward.transform.GetChild(2).GetComponent<Text>().text = "We give you " + clicks.ToString() + " bonus clicks, thank you for being with us! ";
	}

	public void HideDailyRewards()
	{
		GetComponent<SoundManager>().playClick();
		GetComponent<Main>().ad.ShowNAtiveBanner();
	DailyReward.SetActive(false);
	}

	public void ShowExit()
	{
		ExitMenu.SetActive(true);
	}

	public void HideExit()
	{
		ExitMenu.SetActive(false);
	}

       public void Exit()
	   {
		   Application.Quit();
	   }

	   public void ShowCheckInternet()
	   {
		   InternetCheck.SetActive(true);
	   }

	   public void HideCheckInternet()
	   {
		   // Sets timeScale back to 1 when the panel closes, which resumes time if it was paused.
		   Time.timeScale = 1;
		   InternetCheck.SetActive(false);
	   }

	   public bool ChechkInternet()
	   {
		   // Returns false with no panel or toast while the tutorial runs, so the spin, boost and
		   // redeem actions do nothing then.
		   if (GetComponent<tutorial>().showTut)
			   return false;

		   if (Application.internetReachability == NetworkReachability.NotReachable)
		   {
			   ShowCheckInternet();
			   return false;
		   }

		   return true;
	   }

	   public void ShowRedeem()
	   {
		   if(ChechkInternet())
		   {
				   GetComponent<SoundManager>().playClick();
			redeemUI.SetActive(true);

			print(GetComponent<Main>().save.checkCard);
			Debug.Log("Card " + GetComponent<Main>().save.checkCard);

			if (GetComponent<Main>().save.checkCard >= 0)
			{
				// Moves the check mark over the saved card and greys that card, so reopening the
				// screen shows the earlier choice.
				checkUi.GetComponent<RectTransform>().anchoredPosition = cards[GetComponent<Main>().save.checkCard].GetComponent<RectTransform>().anchoredPosition;
				cards[GetComponent<Main>().save.checkCard].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);

				if (!checkUi.activeSelf) checkUi.SetActive(true);
			}
			else checkUi.SetActive(false);


			// A saved email longer than two characters goes into the label and into the object
			// named InputField, which is found by name in the scene.
			if (GetComponent<Main>().save.saveEmail != null && GetComponent<Main>().save.saveEmail.Length > 2)
			{
				emailText.GetComponent<Text>().text = GetComponent<Main>().save.saveEmail;
				GameObject.Find("InputField").GetComponent<InputField>().text = GetComponent<Main>().save.saveEmail;
			}
			}
	   }

	   public void HideOfferCongr()
	   {
		   GetComponent<Main>().ad.ShowNAtiveBanner();
		   Time.timeScale = 1;
		   GetComponent<ControllerCount>().UpdateCound(GetComponent<Main>().save.clicksNeed);

		   offerCongr.SetActive(false);
	   }

	   public void DoubleWin()
	   {
		   GetComponent<SoundManager>().playClick();
		   Time.timeScale = 1;
		   offerCongr.SetActive(false);
		   GetComponent<Main>().ad.offerDoub = true;
		   GetComponent<Main>().ad.offerDouble = winsClick;
		   GetComponent<Main>().ad.itIsOffer = false;
		   GetComponent<Main>().ad.needDoubleVideo = true;
	   }

	   public void SelectCards(GameObject check)
	   {
		   if(Application.internetReachability == NetworkReachability.NotReachable)
		   {
				  GetComponent<ShowToast>().showToastOnUiThread("Check your internet connection and try again");
				return;
		   }

		   // The saved card and the card picked earlier both go back to white before the new card
		   // is greyed, so only one card looks selected.
		   if (GetComponent<Main>().save.checkCard >= 0)
			   cards[GetComponent<Main>().save.checkCard].GetComponent<Image>().color = Color.white;

		   if (selectedCardNow >= 0)
			   cards[selectedCardNow].GetComponent<Image>().color = Color.white;

		   // The index comes from the card's CardsNumber component and is later used to index
		   // cards.
		   selectedCardNow = check.GetComponent<CardsNumber>().number;

		    if (!checkUi.activeSelf) checkUi.SetActive(true);

		   check.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);

		   checkUi.GetComponent<RectTransform>().anchoredPosition = check.GetComponent<RectTransform>().anchoredPosition;
	   }

	   public void SaveCards()
	   {
		   	if(Application.internetReachability == NetworkReachability.NotReachable)
		   {
				  GetComponent<ShowToast>().showToastOnUiThread("Check your internet connection and try again");
				return;
		   }

		   // The email is read from a Text object. The only check is an '@' after the first
		   // character: "a@b" passes, while "@b" and "ab" fail.
		   string email = InputText.GetComponent<Text>().text;

		   int indx = email.IndexOf("@");

		   if (indx > 0)
			   {
		   GetComponent<Main>().save.saveEmail = InputText.GetComponent<Text>().text;
		   // With no card picked this session, the earlier saved choice stays.
		   if (selectedCardNow >= 0)
			   GetComponent<Main>().save.checkCard = selectedCardNow;
		   GetComponent<Main>().SaveData();

		   GetComponent<ShowToast>().showToastOnUiThread("Your email was successfully saved");
		   	}
		   else
		   {
			   GetComponent<ShowToast>().showToastOnUiThread("Wrong email format");
		   }
	   }

	   public void HideRedeem()
	   {
		   // A balance of zero or below goes to WinRedeem, as Update reopens the screen at that
		   // balance. Above zero the screen just closes.
		   if(GetComponent<Main>().save.clicksNeed <= 0)
		   {
			   WinRedeem();
		   }
		   else
		   {
	   		   if (selectedCardNow >= 0)
			   cards[selectedCardNow].GetComponent<Image>().color = Color.white;

		   Time.timeScale = 1;
		   redeemUI.SetActive(false);
		   }
	   }

	   public void WinRedeem()
	   {
		   // The picked card is copied into the save even when the balance check below fails;
		   // SaveData runs only on success.
		   if (selectedCardNow >= 0)
			   GetComponent<Main>().save.checkCard = selectedCardNow;

		   if(GetComponent<Main>().save.clicksNeed > 0)
		   {
			   GetComponent<ShowToast>().showToastOnUiThread("In order to get gift card, please reach 0 balance");
			   
			   return;
		   }

		   string email = InputText.GetComponent<Text>().text;

		   int indx = email.IndexOf("@");

		   if (indx > 0)
		   {
			   if (GetComponent<Main>().save.checkCard < 0)
			   {
				   GetComponent<ShowToast>().showToastOnUiThread("Choose card");
				   return;
			   }

			   // Setting the balance and the ad counter to 1000000 before saving means Update no
			   // longer sees a zero balance.
			   GetComponent<Main>().save.saveEmail = InputText.GetComponent<Text>().text;
			   GetComponent<Main>().save.donkSt = 0;
			   GetComponent<Main>().save.clicksNeed = 1000000;
			   GetComponent<Main>().save.clicksFromLastAd = 1000000;
			   GetComponent<Main>().SaveData();

			   GetComponent<ShowToast>().showToastOnUiThread("You will get a reward within 10 business days");

			   Time.timeScale = 1;
			   redeemUI.SetActive(false);

			   Time.timeScale = 1;
			   winMessage.SetActive(true);

		   }
		   else
		   {
			   GetComponent<ShowToast>().showToastOnUiThread("Wrong email format");
			   return;
		   }

			   // Reached only after a successful redeem, because every failing branch returns.
			   // Card indexes 0 to 3 each report their own analytics event; any other index
			   // reports none.
			   switch(GetComponent<Main>().save.checkCard)
			   {
				   case 0: Debug.Log("metrica"); AppMetrica.Instance.ReportEvent("get_webmoney"); break;
				   	case 1: AppMetrica.Instance.ReportEvent("get_visa"); break;
					   case 2: AppMetrica.Instance.ReportEvent("get_paypal"); break;
					   case 3: AppMetrica.Instance.ReportEvent("get_skrill"); break;
			   }
	   }

	   public void ShowOfferCongr(string clicks)
	   {
		   offerCongr.SetActive(true);
		   offerCongr.transform.GetChild(0).GetComponent<Text>().text = "You earned " + clicks + " clicks, want to double it?";
		   // The earned clicks come off the balance: 1000 minus "250" leaves 750. int.Parse throws
		   // on non-numeric text after the panel is already shown.
		   GetComponent<Main>().save.clicksNeed -= int.Parse(clicks);
		   winsClick = int.Parse(clicks);
	   }

	   public void WinR()
	   {
		   // WInNow is set before the coroutine starts, so Update cannot open the redeem screen
		   // during the wait.
		   WInNow = true;
		   StartCoroutine(ShowWinRed());
	   }

	   IEnumerator ShowWinRed()
	   {
		   float timer = 0;

		   while(timer < 6)
		   {
			   // Counts scaled time, so the wait stops while time is paused.
			   timer += Time.deltaTime;
			   yield return null;
		   }

		   WInNow = false;
		   ShowRedeem();
	   }

	   public void ShowSpin()
	   {
		   if(ChechkInternet())
	   {
		   		   GetComponent<SoundManager>().playClick();
		   spin.SetActive(true);
		   // An Animator bool shows the spin panel; HideSpin clears the bool but leaves the object
		   // active.
		   spin.GetComponent<Animator>().SetBool("show", true);
	   }
	   }

	   public void HideSpin()
	   {
		   			   GetComponent<SoundManager>().playClick();
		   spin.GetComponent<Animator>().SetBool("show", false);
	   }
}
