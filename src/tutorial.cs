/*
 * Runs a first-launch tutorial. It dims the main screen's Images, sprites and Texts to
 * blackOutColor, then lights one group at a time. Start opens it when the save's firstStart flag
 * is set, and AppTour in Ui_manager opens it again. Each later step hides the previous panel and
 * dims the group that step lit, so the steps run in order from zero to fifth. ShowFirstTutorial
 * pauses time. StartGame restores every colour and time, then clears firstStart and showTut.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour {

	public GameObject zeroTut, firstTut, secondTut, thirdTut, fouthTut, fifthTut;

	public GameObject[] elements, elementsText, sprites;
	public Color blackOutColor;
	/// <summary>
	/// True from ShowZeroTut until StartGame; while it is set, Ui_manager blocks settings and
	/// network actions.
	/// </summary>
	public bool showTut;

	void Start () {

		print(GetComponent<Main>().save.firstStart);

		if(GetComponent<Main>().save.firstStart)
		ShowZeroTut();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowZeroTut()
	{
		showTut = true;

		// Each listed object needs the matching component, or GetComponent returns null and
		// setting its colour throws.
		foreach(GameObject g in elements)
		{
			g.GetComponent<Image>().color = blackOutColor;
		}

		foreach(GameObject g in sprites)
		{
			g.GetComponent<SpriteRenderer>().color = blackOutColor;
		}

		foreach(GameObject g in elementsText)
		{
			g.GetComponent<Text>().color = blackOutColor;
		}

		GetComponent<ControllerCount>().SetColors(blackOutColor);

		zeroTut.SetActive(true);
	}

	public void ShowFirstTutorial()
	{
	GetComponent<SoundManager>().playClick();
		// Pauses scaled time until StartGame sets it back to 1.
		Time.timeScale = 0;

		sprites[0].GetComponent<SpriteRenderer>().color = Color.white;

		// Swaps sprites[0] to a tutorial sprite loaded from Resources and doubles its scale;
		// ShowSecondTutorial sets the scale back to 1.
		sprites[0].GetComponent<SpriteRenderer>().sprite = Resources.Load("sprites/donkey_tutorial_2", typeof(Sprite)) as Sprite;
		sprites[0].transform.localScale = new Vector2(2, 2);

		zeroTut.SetActive(false);
		firstTut.SetActive(true);
	}

	public void ShowSecondTutorial()
	{
			GetComponent<SoundManager>().playClick();
	sprites[0].GetComponent<SpriteRenderer>().color = blackOutColor;

		GetComponent<Main>().SetDonkeyState();
		sprites[0].transform.localScale = new Vector2(1, 1);

		// Lights Images 12 to 16 and Texts 5 to 9, so the two arrays need at least 17 and 10
		// entries.
		elements[12].GetComponent<Image>().color = Color.white;
		elements[13].GetComponent<Image>().color = Color.white;
		elements[14].GetComponent<Image>().color = Color.white;
		elements[15].GetComponent<Image>().color = Color.white;
		elements[16].GetComponent<Image>().color = Color.white;

		elementsText[5].GetComponent<Text>().color = Color.white;
		elementsText[6].GetComponent<Text>().color = Color.white;
		elementsText[7].GetComponent<Text>().color = Color.white;
		elementsText[8].GetComponent<Text>().color = Color.white;
		elementsText[9].GetComponent<Text>().color = Color.white;

		firstTut.SetActive(false);
		secondTut.SetActive(true);
	}

	public void ShowThirdTut()
	{
			GetComponent<SoundManager>().playClick();
		elements[12].GetComponent<Image>().color = blackOutColor;
		elements[13].GetComponent<Image>().color = blackOutColor;
		elements[14].GetComponent<Image>().color = blackOutColor;
		elements[15].GetComponent<Image>().color = blackOutColor;
		elements[16].GetComponent<Image>().color = blackOutColor;

		elementsText[5].GetComponent<Text>().color = blackOutColor;
		elementsText[6].GetComponent<Text>().color = blackOutColor;
		elementsText[7].GetComponent<Text>().color = blackOutColor;
		elementsText[8].GetComponent<Text>().color = blackOutColor;
		elementsText[9].GetComponent<Text>().color = blackOutColor;

		// The previous group is dimmed again before element 0 and its text are lit.
		elements[0].GetComponent<Image>().color = Color.white;
		elementsText[0].GetComponent<Text>().color = Color.white;

		secondTut.SetActive(false);
		thirdTut.SetActive(true);
	}

	public void ShowFourthTut()
	{
		GetComponent<SoundManager>().playClick();
		elements[0].GetComponent<Image>().color = blackOutColor;
		elementsText[0].GetComponent<Text>().color = blackOutColor;

		elements[3].GetComponent<Image>().color = Color.white;
		// Image 3 is paired with text 4, and ShowFifthTut dims the same pair.
		elementsText[4].GetComponent<Text>().color = Color.white;

		thirdTut.SetActive(false);
		fouthTut.SetActive(true);
	}

	public void ShowFifthTut()
	{
			GetComponent<SoundManager>().playClick();
		
		elements[3].GetComponent<Image>().color = blackOutColor;
		elementsText[4].GetComponent<Text>().color = blackOutColor;

		elements[2].GetComponent<Image>().color = Color.white;
		elementsText[2].GetComponent<Text>().color = Color.white;

		fouthTut.SetActive(false);
		fifthTut.SetActive(true);
	}

	public void StartGame()
	{
	GetComponent<SoundManager>().playClick();
		Time.timeScale = 1;

		fifthTut.SetActive(false);

		// Clears firstStart in the save record, so Start skips the tutorial once that record is
		// saved.
		GetComponent<Main>().save.firstStart = false;

		foreach(GameObject g in elements)
		{
			g.GetComponent<Image>().color = Color.white;
		}

		foreach(GameObject g in sprites)
		{
			g.GetComponent<SpriteRenderer>().color = Color.white;
		}

		foreach(GameObject g in elementsText)
		{
			g.GetComponent<Text>().color = Color.white;
		}

		GetComponent<ControllerCount>().SetColors(Color.white);

		// showTut turns false only after every colour is restored.
		showTut = false;
	}

	public void disableElements()
	{

	}
}
