/*
 * Loads the saved game in Awake from save.json in the persistent data folder, or starts a new
 * DataToSave when that file is missing. Start shows clicksNeed on the counter. Each donkey tap
 * lowers it by boostCoof. The save is written back as JSON when the app pauses or quits.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class Main : MonoBehaviour {

	public DataToSave save;
	public Adverst ad;
	public int boostCoof = 1;
	public SpriteRenderer donkey;

	string SavePath { get { return Path.Combine(Application.persistentDataPath, "save.json"); } }

	void Awake () {
		// A missing save file means a new game.
		if (File.Exists(SavePath))
			save = JsonConvert.DeserializeObject<DataToSave>(File.ReadAllText(SavePath));
		else
			save = new DataToSave();
	}

	void Start () {
		GetComponent<ControllerCount>().UpdateCound(save.clicksNeed);
	}

	public void SaveData()
	{
		// WriteAllText throws when the folder does not exist, so the folder is created first;
		// CreateDirectory does nothing if it is already there.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath, JsonConvert.SerializeObject(save));
	}

	/// <summary>
	/// The tap on the donkey; a boost counts it boostCoof times.
	/// </summary>
	public void DonkeyClick()
	{
		save.clicksNeed -= boostCoof;
		GetComponent<ControllerCount>().UpdateCound(save.clicksNeed);
	}

	public void SetDonkeyState()
	{
		donkey.sprite = Resources.Load("sprites/donkey_" + save.donkSt, typeof(Sprite)) as Sprite;
	}

	void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
			SaveData();
	}

	void OnApplicationQuit()
	{
		SaveData();
	}
}
