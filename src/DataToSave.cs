using System;
using System.Collections.Generic;

/// <summary>
/// The saved game. A new one holds the values WinRedeem resets to.
/// </summary>
public class DataToSave {

	public int clicksNeed = 1000000;
	public int clicksFromLastAd = 1000000;
	// -1 means no card is chosen.
	public int checkCard = -1;
	public string saveEmail;
	public int donkSt;
	public bool firstStart = true;
	// The index of the highest lit heart: 2 lights all three.
	public int hearts = 2;
	public Queue<DateTime> lastTimeInSpin = new Queue<DateTime>();
	public DateTime lastBoost;
	public DateTime lastOffer;
	public float totalToro;
}
