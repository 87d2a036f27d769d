/*
 * Sets, clears and reads one Animator bool parameter named Start on the Animator of the same
 * GameObject.
 */
using UnityEngine;

public class Blic : MonoBehaviour {

	private Animator animator;

	void Start () {

		// The Animator is cached only here, so the public methods depend on Start having run
		// first.
		animator = gameObject.GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
	
	}


	public void opaliBlic()
	{
		animator.SetBool ("Start", true);
		Debug.Log ("animator.SetBool(\"Start\", true);");
	}

	public void startBlic()
	{
		animator.SetBool ("Start", false);
	}

	public bool isBlicActive()
	{
		return animator.GetBool ("Start");
	}
}
