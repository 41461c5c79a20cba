using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the clicks still needed.
/// </summary>
public class ControllerCount : MonoBehaviour {

	public Text countText;

	public void UpdateCound(int clicks)
	{
		countText.text = clicks.ToString();
	}

	public void SetColors(Color color)
	{
		countText.color = color;
	}
}
