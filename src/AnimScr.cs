using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The animation helper holds no state of its own.
/// </summary>
public class AnimScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Deactivates the whole GameObject, including this script and its children.
    /// </summary>
    public void Off()
    {
        gameObject.SetActive(false);
    }
}
