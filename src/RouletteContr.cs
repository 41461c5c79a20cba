using UnityEngine;

/// <summary>
/// Sits beside the roulette's Animator. While "spinning" is set the wheel turns; a short spin
/// later it stops on win and tells Spin, as the spin clip's end event did.
/// </summary>
public class RouletteContr : MonoBehaviour {

	public int win;
	public Spin spin;
	public float spinTime = 3;

	private float spun;

	void Update () {
		Animator animator = GetComponent<Animator>();
		if (!animator.GetBool("spinning"))
			return;

		spun += Time.deltaTime * animator.speed;
		if (spun >= spinTime)
		{
			spun = 0;
			animator.SetBool("spinning", false);
			spin.EndOfAnimation();
		}
	}
}
