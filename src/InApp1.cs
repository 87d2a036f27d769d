/*
 * Mirrors this object's "Inapp izlazi" clip onto Plane016 under "Holder inupp2". When this clip
 * runs forward the other one opens and this collider is enabled; when it runs backward the other
 * closes and the collider is disabled.
 */
using UnityEngine;

public class InApp1 : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		GetComponent<BoxCollider>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenEvent()
	{
		if(gameObject.animation["Inapp izlazi"].speed == 1)
		{
			
			GameObject temp=GameObject.Find("Holder inupp2").transform.FindChild("Plane016").gameObject;
			
			SoundManager.PlayPopout();
			
			temp.animation["Inapp izlazi"].normalizedTime = 0;
			temp.animation["Inapp izlazi"].speed=1;
			temp.animation.Play();
			GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void CloseEvent()
	{
		if(gameObject.animation["Inapp izlazi"].speed == -1)
		{
			GameObject temp=GameObject.Find("Holder inupp2").transform.FindChild("Plane016").gameObject;
			// Set just below 1 so reverse playback starts from the clip's last frame.
			temp.animation["Inapp izlazi"].normalizedTime = 0.99999f;
			temp.animation["Inapp izlazi"].speed=-1f;
			temp.animation.Play();
			GetComponent<BoxCollider>().enabled = false;
		}
	}
}
