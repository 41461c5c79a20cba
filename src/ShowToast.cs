using UnityEngine;

public class ShowToast : MonoBehaviour {

	// SDKInit already shows the project's toast.
	public void showToastOnUiThread(string message)
	{
		SDKInit.Instance.ShowToast(message);
	}
}
