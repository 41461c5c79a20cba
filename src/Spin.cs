/*
 * Runs a spin-the-wheel screen that spends hearts and refills them over time. Main.save.hearts
 * holds the highest lit heart index, so 2 means three hearts and -1 means none. Each spent heart
 * adds a timestamp to save.lastTimeInSpin, and a heart returns three hours after the queue head.
 * Start credits the entries that expired while the screen was away, and Update counts down from
 * the head each frame. StartSpin draws a prize, spins the roulette and schedules reminders, and
 * EndOfAnimation pays the prize, after which Double or Claim closes the win alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Area730.Notifications;

public class Spin : MonoBehaviour {

	public GameObject[] hearts;
	public GameObject textTime;
	public GameObject winAlert;
	public GameObject internetAlert;
	public GameObject exitAlert;
	Times remainTime;
	/// <summary>
	/// Cleared when a spin starts and set again in EndOfAnimation, so backToGame does nothing while
	/// the wheel turns.
	/// </summary>
	bool canExit=true;
	/// <summary>
	/// Time since the queue head, computed in Update and reused by StartSpin for its refill
	/// estimate and its no-hearts toast.
	/// </summary>
	System.TimeSpan spanGl;
	public GameObject roulette;
	int coof;
	int playerWin;
	public bool needShowVideo;
	void Start () {
		coof=1;
		if(GetComponent<Main> ().save==null){
			GetComponent<Main> ().save = new DataToSave ();
		}
		else{
			print ("LIFES"+ GetComponent<Main> ().save.hearts);
			System.TimeSpan elapsed = new System.TimeSpan ();
			print(GetComponent<Main> ().save.lastTimeInSpin);

			if (GetComponent<Main> ().save.lastTimeInSpin == null) {
				GetComponent<Main> ().save.lastTimeInSpin = new Queue<System.DateTime> ();
			} 

			System.DateTime currTime = System.DateTime.Now;
			// ToArray takes a snapshot, because the loop dequeues from the same queue and
			// enumerating it directly would throw.
			foreach (System.DateTime item in GetComponent<Main> ().save.lastTimeInSpin.ToArray()) {
				elapsed=currTime-item;
				print (item);
				print ("SP="+ elapsed.TotalHours);
				if (elapsed.TotalHours > 3) {

					GetComponent<Main> ().save.hearts++;
					GetComponent<Main> ().save.lastTimeInSpin.Dequeue ();
				} 
			}

			// Several expired entries can push the count past 2, the top index of three hearts.
			if (GetComponent<Main> ().save.hearts > 2) {
				GetComponent<Main> ().save.hearts = 2;
			} 

			SetLifes ();
			print ("LIFES"+ GetComponent<Main> ().save.hearts);
		}
			

			
	}

	void Update(){
		if (GetComponent<Main> ().save.hearts < 2) {

			// With a heart missing but nothing queued, this starts a fresh three-hour window so
			// Peek has an entry.
			if (GetComponent<Main> ().save.lastTimeInSpin != null && GetComponent<Main> ().save.lastTimeInSpin.Count <= 0) {
				GetComponent<Main>().save.lastTimeInSpin.Enqueue(System.DateTime.Now);
			}
			
			spanGl = System.DateTime.Now - GetComponent<Main>().save.lastTimeInSpin.Peek ();
			// Counts down from three hours using whole seconds. With 1h 20m 5.7s elapsed, the text
			// reads 01:39:55.
			textTime.GetComponent<Text> ().text = (System.TimeSpan.FromHours (3) - System.TimeSpan.FromSeconds ((int)spanGl.TotalSeconds)).ToString (@"hh\:mm\:ss");
			// Restores one heart per frame, so a second overdue entry is handled on a later frame.
			if (spanGl.TotalHours >= 3) {
				GetComponent<Main> ().save.hearts++;
					GetComponent<Main> ().save.lastTimeInSpin.Dequeue ();

				SetLifes ();
				textTime.GetComponent<Text> ().text = "3:00:00";
			}

		}
		if (Input.GetKey (KeyCode.Escape) || Input.GetKey (KeyCode.Menu) || Input.GetKey (KeyCode.Home)) {
			backToGame ();
		}
	}

	public void backToGame(){
		if (canExit) {
			GetComponent<Main> ().SaveData ();
			GetComponent<Ui_manager> ().HideSpin ();
			GetComponent<ControllerCount> ().UpdateCound (GetComponent<Main> ().save.clicksNeed);
		}
	}

	public void StartSpin(){
		print(GetComponent<Main> ().ad);
		if(GetComponent<Ui_manager>().ChechkInternet()){
			// No spin runs while a native ad, a doubling video or a retried video is pending.
			if ((!GetComponent<Main> ().ad.showNatAd && !needShowVideo) && !GetComponent<Main>().ad.needDoubleVideo) {
				if( GetComponent<Main> ().save.hearts>=0){
					playerWin = 0;
					if (!roulette.GetComponent<Animator> ().GetBool ("spinning")) {
						// The integer Range excludes its maximum, giving 0 to 100. The 101 values
						// split 31/25/20/15/6/4 across the 500 to 1000 prizes.
						int randomWiner = Random.Range (0, 101);
					
						if (randomWiner <= 30) {
							playerWin = 500;
						} else if (randomWiner <= 55) {
							playerWin = 600;
						} else if (randomWiner <= 75) {
							playerWin = 700;
						} else if (randomWiner <= 90) {
							playerWin = 800;
						} else if (randomWiner <= 96) {
							playerWin = 900;
						} else {
							playerWin = 1000;
						}
						Debug.Log ("Win prize"+playerWin);
						roulette.GetComponent<RouletteContr> ().win = playerWin;
						canExit = false;
						GetComponent<SoundManager> ().playClick ();
						roulette.GetComponent<Animator> ().Play ("StopState");
						roulette.GetComponent<Animator> ().speed = 1;
						roulette.GetComponent<Animator> ().SetBool ("spinning", true);
						// Post-decrement dims the sprite at the current top index and then lowers
						// the count. With hearts at 2, hearts[2] dims and hearts becomes 1.
						hearts [GetComponent<Main> ().save.hearts--].GetComponent<Image> ().sprite = Resources.Load ("sprites/ui/events/like", typeof(Sprite)) as Sprite;
				 
						System.DateTime spinTime = System.DateTime.Now;
						// On the last heart, three hours are added per queued entry, minus the
						// elapsed span. With one entry and one hour elapsed, spinTime is now + 2h,
						// so the Area730 notice fires in 5h.
						if (GetComponent<Main> ().save.hearts < 1) {
							foreach (System.DateTime item in GetComponent<Main> ().save.lastTimeInSpin) {
								spinTime = spinTime.AddHours (3);
							}
							spinTime = spinTime.Subtract(spanGl);
						}
						print (spinTime);


						GetComponent<Main> ().save.lastTimeInSpin.Enqueue (spinTime);

						// The Area730 notice fires three hours after spinTime. Without the
						// last-heart adjustment, that is three hours from now, the same as the
						// second notification's fixed delay.
						System.TimeSpan timeNotif = spinTime-System.DateTime.Now;	
						timeNotif = timeNotif.Add(System.TimeSpan.FromHours (3));
						print (timeNotif);
						NotificationBuilder nb = new NotificationBuilder (Random.Range (0, 100),
							" Spin Again for More Clicks!", "Get Free Gift Cards");
						nb.setTicker ("Spin").setDefaults (-1).setAlertOnlyOnce (false).setDelay (timeNotif).setRepeating (false).setAutoCancel (true).setLargeIcon ("icon_pinata");
						AndroidNotifications.scheduleNotification (nb.build ());
						Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon (System.TimeSpan.FromHours (3),
							"Spin Again for More Clicks!", "Get Free Gift Cards", Color.white, Assets.SimpleAndroidNotifications.NotificationIcon.Clock);

					}
				}
				else{
					// Reached when hearts is -1. The wait shown uses spanGl from the latest
					// Update.
					GetComponent<ShowToast> ().showToastOnUiThread ("New spins will be available in "
						+ (System.TimeSpan.FromHours (3) - System.TimeSpan.FromSeconds ((int)spanGl.TotalSeconds)).ToString (@"hh\:mm\:ss"));
				}
			} else {
				GetComponent<ShowToast> ().showToastOnUiThread ("Please wait for server connection");
			}
		}
	}


	public void EndOfAnimation(){
		winAlert.SetActive (true);
		canExit = true;
		GameObject.Find ("winMessage").GetComponent<Text> ().text = " You won " + playerWin + " clicks";
		// The prize is paid by lowering clicksNeed, and backToGame later passes that value to
		// ControllerCount.
		GetComponent<Main> ().save.clicksNeed-=playerWin;
	}

	void SetLifes(){
		Debug.Log ("DDDD");
		if (GetComponent<Main> ().save.hearts>=0) {

			// Lights indices 0 through hearts and leaves the sprites above them unchanged.
			for (int i = GetComponent<Main>().save.hearts; i >= 0; i--) {
				hearts [i].GetComponent<Image> ().sprite = Resources.Load ("sprites/ui/events/like_active", typeof(Sprite)) as Sprite;
			}
		}
	}
	public void Double(){
		GetComponent<SoundManager> ().playClick ();
		AppMetrica.Instance.ReportEvent ("double");
		winAlert.SetActive (false);
		GetComponent<Main> ().ad.winPrizeSpin = playerWin;
		// While this stays true, StartSpin refuses to spin.
		needShowVideo = true;
		StartCoroutine (TryShowVideo ());
	}

	public void Claim(){
		GetComponent<SoundManager> ().playClick ();
		GetComponent<Main> ().ad.ShowNAtiveBanner ();
		// Claim only shows the banner, because EndOfAnimation has already paid the prize.
		winAlert.SetActive (false);
	}


	IEnumerator TryShowVideo(){
		while (needShowVideo) {
			// A true result from ShowVideoOffer ends the loop; otherwise it retries once per
			// second.
			needShowVideo=!GetComponent<Main> ().ad.ShowVideoOffer(false);	
			yield return new WaitForSeconds (1);
		}
	}
}
