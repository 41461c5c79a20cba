/*
 * Plays the click clip once through its audio source on request.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource source;
	public AudioClip click;

	public void playClick()
	{
		source.PlayOneShot(click);
	}
}
