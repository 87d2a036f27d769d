/*
 * Handles taps on the splash screen: a tap counts only when press and release raycast to colliders
 * with the same name. Such a tap either starts the intro by setting the Animator integer "Start"
 * to 1 or toggles the language panel. RemoveAds stores a PlayerPrefs flag and hides both splash
 * buttons.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	
	private string clickedItem;
	private string releasedItem;
	private GameObject removeAds;
	private GameObject restore;
	
	public Animator animator; 
	
	// Use this for initialization
	void Start () {
		
		GameObject maska = GameObject.Find("intro maska");
		
		animator = maska.GetComponent<Animator>();
		
		removeAds = GameObject.Find("Interfejs splash ekran_0.5");
		restore   = GameObject.Find("Interfejs splash ekran_0");
		
		removeAds.SetActive(false);
		restore.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			clickedItem = RaycastFunction(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			releasedItem = RaycastFunction(Input.mousePosition);
		
			// Missing on both press and release gives two empty strings, which are equal but match
			// neither button.
			if(clickedItem == releasedItem)
			{
				if(clickedItem == "Interfejs splash ekran_1")
				{
					SoundManager.PlayBuy();
					GameObject.Find("LanguageManager").GetComponent<LanguageManager>().closeLanguages();
					
					Debug.Log("usao sam u pocetak postavljanja animacije");
					animator.SetInteger("Start", 1);  
					
					Debug.Log("PROSLA animacija");
				}
				
				else if(clickedItem == "ButtonLanguage")
				{
					SoundManager.PlayClick();
					GameObject.Find("LanguageManager").GetComponent<LanguageManager>().openLanguages();
				}
			}
		}
	}
	
	string RaycastFunction(Vector3 vector)
	{
		// 512 is 1 << 9, so only colliders on layer 9 within 500 units are hit.
		int layerMask = 512;
		Ray ray = camera.ScreenPointToRay(vector);
		RaycastHit hit; 
		if (Physics.Raycast(ray, out hit, 500, layerMask))
			return hit.collider.name;
		return string.Empty;
	}
	
	public void RemoveAds() {
		PlayerPrefs.SetInt("RemoveAds", 1);
		PlayerPrefs.Save();
		
		removeAds.SetActive(false);
		restore.SetActive(false);
	}
}
