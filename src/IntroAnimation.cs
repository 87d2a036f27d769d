/*
 * Reacts to start and end events of the intro Animator through its integer "Start". On start,
 * state 1 hides the language button. On end, state 2 shows the button at once and becomes 4, while
 * state 1 becomes 3. The new state is written half a second later, and reaching 3 hides the parent
 * object.
 */
using UnityEngine;
using System.Collections;

public class IntroAnimation : MonoBehaviour {

	private GameObject buttonLanguage;

	// Use this for initialization
	void Start () {

		buttonLanguage = GameObject.Find("ButtonLanguage");

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartAnimation()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		if (animator.GetInteger("Start") == 1) {

			buttonLanguage.SetActive(false);
					
		}
	}

	public void EndAnimation()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		

		// Any other state is written back unchanged after the delay.
		int index = animator.GetInteger("Start");

		Debug.Log("public void EndAnimation()");
		
		if (animator.GetInteger("Start") == 1) {
			index = 3;		
		} else if (animator.GetInteger("Start") == 2) {

			buttonLanguage.SetActive(true);

			index = 4;
			

		}

		StartCoroutine(WaitToDisable(index));

	}

	IEnumerator WaitToDisable(int state)
	{

		yield return new WaitForSeconds(0.5f);
		
		Animator animator = gameObject.GetComponent<Animator>();

		animator.SetInteger("Start", state);
			
		if (animator.GetInteger("Start") == 3) {

			gameObject.transform.parent.gameObject.SetActive(false);

		}
	}
}
