/*
 * Collects a missing-coins report made of an email, a description and up to three screenshots, and
 * sends it with the static offerId and secondaryKey. Other code sets the static offer fields
 * before the screen starts, and StartView uses them to reset the form. PickGallery starts a
 * coroutine that polls the static pathFound flag, then opens an Android gallery picker. The
 * picker's proxy listener, or OnImagePickedEvent, stores the chosen path and sets the flag. The
 * coroutine then loads that file into the next free image slot, and RemoveImage shifts the
 * remaining images down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MissingCoinzScreen : BaseScreen
{
	/// <summary>
	/// Slot i shows textures[i]; LoadImage and UpdateImages index by position, so the three-image
	/// limit needs at least three slots.
	/// </summary>
	public RawImage[] galleryRawImages;
	public InputField emailInputField;
	public InputField descriptionInputField;
	public Text userInfoItemDescription;
	public Text missingTitleText;
	public Color activeSubmit;
	public Color disactiveSubmit;
	public Image submitImage;

	private Texture2D imgTexture; 
	private string email;
	private string description;
	/// <summary>
	/// A new list is made on each StartView, its order matches the slots, and it is passed whole to
	/// SendMissing.
	/// </summary>
	private List<Texture2D> textures;

	[DllImport("__Internal")]
	private static extern void _ISN_PickImage(int source);

	/// <summary>
	/// Static so the Java proxy object, which holds no screen reference, can hand the path to the
	/// waiting coroutine.
	/// </summary>
	private static string sFilePath;
	private static bool pathFound;


	/// <summary>
	/// Must be set before the screen starts; StartView calls currency.ToUpper, which throws on
	/// null.
	/// </summary>
	public static string offerId;
	public static string secondaryKey;
	public static string descriptionUserInfo;
	public static string currency;

	public Texture2D testTexture;

	void Start()
	{

	}



	public static void GetGallery()
	{
		_ISN_PickImage (0);
	}

	public override void OnStartScreen ()
	{
		StartView ();
	}

	public void StartView()
	{
		// Making a new list discards screenshots picked during an earlier visit.
		textures = new List<Texture2D> ();
		emailInputField.text = string.Empty;
		descriptionInputField.text = string.Empty;
		userInfoItemDescription.text = "Offer: <color=#0089EAFF>" + descriptionUserInfo + "</color>";
		missingTitleText.text = currency.ToUpper();
		submitImage.color = disactiveSubmit;

		for (int i = 0; i < galleryRawImages.Length; i++) {
			galleryRawImages [i].gameObject.SetActive (false);
		}
	}

	public void StartMissngRequest()
	{
		// IsAllDataFill shows a toast for the first missing field and blocks the request.
		if (!IsAllDataFill ()) {
			return;
		}
		email = emailInputField.text;
		description = descriptionInputField.text;
		RestClient.Instance.SendMissing (email, description, offerId, secondaryKey, textures);
	}
		
	public void OnImagePickedEvent(string path)
	{
		sFilePath = path;
		pathFound = true;

	}

	public void PickGallery()
	{
		// Three is the cap because only slots 0 to 2 are filled and shifted.
		if (textures.Count >= 3) {
			return;
		}

		// The waiting coroutine starts before the picker opens, so it is already polling when the
		// path arrives.
		StartCoroutine (WaitForImagePath ());

		ImageUrlListener imageLisenter = new ImageUrlListener ();

		AndroidJavaClass UnityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Jclass = new AndroidJavaClass("com.pickergallerybridge.PickerGalleryActivity");
		Jclass.CallStatic("GetImageFromGallery", currentActivity,imageLisenter,"1204");	
	}

	IEnumerator  WaitForImagePath()
	{
		while (!pathFound) 
		{
			yield return new WaitForEndOfFrame ();
		}

		// Reset at once so only one waiting coroutine loads this path, and the next pick waits for
		// a new one.
		pathFound = false;
		StartCoroutine (LoadImage (sFilePath));
	}

	IEnumerator LoadImage(string fullFileName)
	{
		fullFileName = "file://" + fullFileName;
		Debug.Log ("fullImage: " + fullFileName);
		WWW www = new WWW (fullFileName);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			yield break;
		}
		imgTexture = new Texture2D (1,1); 
		www.LoadImageIntoTexture (imgTexture);
		// The new image goes into slot textures.Count before it is added; with two images it fills
		// slot 2, and the count becomes 3.
		galleryRawImages [textures.Count].texture = imgTexture;
		galleryRawImages [textures.Count].gameObject.SetActive (true);
		textures.Add (imgTexture);
		submitImage.color = activeSubmit;

	}


	public void RemoveImage(int number)
	{
		UpdateImages (number);
	}

	/// <summary>
	/// Removing an image shifts later textures down one slot and hides the last visible one. With
	/// three images, removing 0 puts texture 1 in slot 0 and texture 2 in slot 1, hides slot 2, and
	/// leaves two textures. With one image the only one is removed whatever the number, and with
	/// two or three an out-of-range number changes nothing.
	/// </summary>
	void UpdateImages(int number)
	{
		if (textures.Count == 1) {
			galleryRawImages [0].gameObject.SetActive (false);
			textures.RemoveAt (0);
		} else if (textures.Count == 2) {
			if (number == 0) {
				galleryRawImages [1].gameObject.SetActive (false);
				galleryRawImages [0].texture = textures [1];
				textures.RemoveAt (0);
			} else if (number == 1) {
				galleryRawImages [1].gameObject.SetActive (false);
				textures.RemoveAt (1);
			}
		} else if (textures.Count == 3) {
			if (number == 0) {
				galleryRawImages [2].gameObject.SetActive (false);
				galleryRawImages [0].texture = textures [1];
				galleryRawImages [1].texture = textures [2];
				textures.RemoveAt (0);

			} else if (number == 1) {
				galleryRawImages [2].gameObject.SetActive (false);
				galleryRawImages [1].texture = textures [2];
				textures.RemoveAt (1);
			} else if (number == 2) {
				galleryRawImages [2].gameObject.SetActive (false);
				textures.RemoveAt (2);
			}
		}

		// With no screenshots left, the submit button returns to its inactive color.
		if (textures.Count == 0) {
			submitImage.color = disactiveSubmit;
		}
	}

	#region CLICK LISTENERS
	public void OnCloseClick()
	{
		// Passes ENABLE_UPDATE_USER_INFO false, the key UserInfoScreen.SetBundle reads to decide
		// whether OnStartScreen requests data again.
		Bundle bundle = new Bundle (Constants.ENABLE_UPDATE_USER_INFO, false);
		ScreenController.Instance.HideCurrentScreen (bundle);
	}
	#endregion

	private bool IsAllDataFill()
	{
		// Fields are checked in order: email, then description, then screenshots, so only the
		// first gap is reported.
		if (emailInputField.text.Equals (string.Empty)) {
			SDKInit.Instance.ShowToast ("Fill email");
			return false;
		}
		if (descriptionInputField.text.Equals (string.Empty)) {
			SDKInit.Instance.ShowToast ("Fill description");
			return false;
		}
		if (textures.Count == 0) {
			SDKInit.Instance.ShowToast ("Please choose screenshot");
			return false;
		}
		return true;
	}
		
	/// <summary>
	/// The Java side calls onResult through this proxy with the picked file's path.
	/// </summary>
	private class ImageUrlListener : AndroidJavaProxy
	{
		public ImageUrlListener () : base ("com.pickergallerybridge.ImageUrlListener"){ }
		public string Message { get; private set; }
		public void onResult(string filePath)
		{
			Debug.Log ("message C# " + filePath);
			MissingCoinzScreen.sFilePath= filePath;
			MissingCoinzScreen.pathFound = true;
		}
	}
}
