/*
 * EndAnimation starts a coroutine that only waits 0.1 seconds and then ends.
 */
using UnityEngine;
using System.Collections;

public class OkvirSlike : MonoBehaviour {

	private float rotationAngle;
	bool isFirstTime = true;
	
	
	
	public void EndAnimation () 
	{	
		StartCoroutine("WaitToFinish");
	}

	IEnumerator WaitToFinish()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
