using UnityEngine;

public class InApp5 : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OpenEvent() {
	}
	
	public void CloseEvent() {
	}
}
