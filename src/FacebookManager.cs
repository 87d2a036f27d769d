/*
 * Persistent Facebook helper that rewards a visit to a page and posts a screenshot with text.
 * OpenPage and SharePost both need a login, and LoginCallback resumes whichever was requested
 * last, tracked by isOpenPage. A page visit stores a pending reward in static fields and
 * PlayerPrefs, and OnApplicationPause pays it when the app resumes. The key formed from Like plus
 * the page name marks a paid reward and keeps the LikeFacebook button hidden.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	private bool isInit;
	public static string stranica = string.Empty;
	/// <summary>
	/// Set by OpenPage; while it is true, coming back to the app pays the reward through
	/// CheckLikes.
	/// </summary>
	private static bool otisaoDaLajkuje = false;
	public static string IDstranice = string.Empty;
	private static bool lajkovao = false;
	private static int nagrada = 0;
	public static bool Ulogovan;
	
	public static string lokacijaProvere = "Shop";

	private string shareText = string.Empty;

	/// <summary>
	/// Used by otvaranjeStranice to tell whether the app was paused within one second of trying the
	/// Facebook app link.
	/// </summary>
	private DateTime timeToShowNextElement;
	private bool leftApp = false;
	private GameObject likeFacebook;
	/// <summary>
	/// Tells LoginCallback what to resume after a successful login: true for OpenPage, false for
	/// SharePost.
	/// </summary>
	private static bool isOpenPage;
	/// <summary>
	/// Limits SharePost to one publish_actions login request per attempt.
	/// </summary>
	private bool isAlreadyCallGetPermisson = false;

	void Awake()
	{
		// Kept across scene loads so this same component keeps receiving OnApplicationPause.
		DontDestroyOnLoad(gameObject);
		
		FB.Init(OnInitComplete, OnHideUnity);
		
		//inicijalno se proveri da li je korisnik ulogovan na FB ili ne
		if (FB.IsLoggedIn) {
			Ulogovan = true;
			Debug.Log ("Ulogovan: " + Ulogovan);
		} else {
			Ulogovan = false;
			Debug.Log ("Ulogovan: " + Ulogovan);
		}

		// Found before it is hidden, because GameObject.Find does not return inactive objects.
		likeFacebook=GameObject.Find ("LikeFacebook");
		SetActiveLikeFacebook(false);
	}
	public void SetActiveLikeFacebook(bool flag)
	{
		// Once LikeStranica exists, the button stays hidden whatever flag is passed. It becomes
		// that key because stranica is set to Stranica before a reward is paid.
		if(PlayerPrefs.HasKey("LikeStranica"))
		{
			likeFacebook.SetActive(false);
		}
		else
		{
			likeFacebook.SetActive(flag);
		}
	}
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		isInit = true;
	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void FacebookLogin()
	{
		FB.Login ("email",LoginCallback);
	}

	public void LoginCallback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("Login error: " + result.Error);
		}
		else if (!FB.IsLoggedIn)
		{
			Debug.Log("Login canceled by user");
		}
		else
		{
			Debug.Log("Login successfull");
			// Resumes the action that started the login.
			if(isOpenPage == true)
			{
				OpenPage ();
			}
			else
			{
				SharePost (shareText);
			}
		}
	}

	public void OpenPage()
	{
		isOpenPage = true;
		if(FB.IsLoggedIn)
		{
			otisaoDaLajkuje = true;
			stranica = "Stranica";
			IDstranice = "YOUR_FACEBOOK_PAGE_ID";
			nagrada = 500;
			// The reward amount is saved with the page data, and CheckLikes deletes these keys
			// when it pays.
			PlayerPrefs.SetInt("otisaoDaLajkuje",nagrada);
			PlayerPrefs.SetString("IDstranice",IDstranice);
			PlayerPrefs.SetString("stranica",stranica);
			PlayerPrefs.Save();

			StartCoroutine(otvaranjeStranice("https://www.facebook.com/pages/Example-Page/YOUR_FACEBOOK_PAGE_ID"));
		}
		else
		{
			FacebookLogin();
		}
	}

	
	private IEnumerator otvaranjeStranice (string url)
	{
		leftApp = false;
		
		// Tries the Facebook app first; if the app opens, Unity pauses and OnApplicationPause sets
		// leftApp.
		Application.OpenURL ("fb://page/" + IDstranice);
		Debug.Log ("poceo da otvara");
		timeToShowNextElement = DateTime.Now.AddSeconds(1);
		while (DateTime.Now<timeToShowNextElement) {
			yield return null;
		}
		
		// No pause within the second means the app link did not leave the game, so the web page is
		// opened instead.
		if (leftApp == true) {
			leftApp = false;
			Debug.Log("ima facebook aplikaciju trebalo bi");
		}
		else{
			Application.OpenURL(url);
			Debug.Log("nema facebook aplikaciju izgleda, otvara url");
		}
		
		
		
	}
	
	void OnApplicationPause(bool pauseStatus){
		Debug.Log("Udjiso");
		// On resume with a visit pending, the reward is paid; on pause, leftApp is marked for
		// otvaranjeStranice.
		if (!pauseStatus) {
			if(otisaoDaLajkuje)
			{
				CheckLikes();
			}
			
		}
		else {
			leftApp = true;
			if(otisaoDaLajkuje)
				Debug.Log("Trenutno lajkuje...");
		}
	}

	/// <summary>
	/// Pays the pending reward without querying likes. It clears the pending keys, sets Like plus
	/// the page name, hides the button, adds nagrada coins and plays the effects. Example: after
	/// OpenPage, 500 coins are added and LikeStranica is saved.
	/// </summary>
	public void CheckLikes()
	{
		otisaoDaLajkuje = false;
		if(PlayerPrefs.HasKey("otisaoDaLajkuje"))
		{
			PlayerPrefs.DeleteKey("otisaoDaLajkuje");
			PlayerPrefs.DeleteKey("IDstranice");
			PlayerPrefs.DeleteKey("stranica");
		}
		PlayerPrefs.SetInt("Like"+stranica, 1);
		PlayerPrefs.Save();
		SetActiveLikeFacebook(false);
		MyPlayer.AddMoney(nagrada);
		GameObject.Find("Plusici").particleSystem.Play();
		SoundManager.PlayPoeni();
	}
	
	/// <summary>
	/// Looks through the data list of a Graph response for an entry whose id equals IDstranice. It
	/// pays the same reward as CheckLikes only if the Like key for that page is not yet set.
	/// </summary>
	public void UserLikesCallback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("Nije pokupio lajkove: " + result.Error);
			return;
		}
		var dictionary = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
		Debug.Log("juju: "+dictionary["paging"].ToString());
		var odgovor = dictionary["data"];
		List<object> array = (List<object>)odgovor;
		Debug.Log(array[0].ToString() +" --> " + array.Count);
		for(int i = 0; i < array.Count; i++)
		{
			Dictionary<string, object> objekat = array[i] as Dictionary<string, object>;
			Debug.Log("id "+i+": " + objekat["id"] + ", target: " + IDstranice);
			if(objekat["id"].ToString() == IDstranice)
			{
				Debug.Log("Uleteo gde treba");
				lajkovao = true;
				break;
			}
		}
		
		//ovde bi trebalo da se se nagradi ili ne
		if(lajkovao)
		{
			lajkovao = false;
			if(!PlayerPrefs.HasKey("Like"+stranica))//Provera da li si lajkovao tu stranicu
			{
				Debug.Log("STVARNO LAJKOVAO, TREBA DA SE ISPOSHTUJE!");
				if(PlayerPrefs.HasKey("otisaoDaLajkuje"))
				{
					PlayerPrefs.DeleteKey("otisaoDaLajkuje");
					PlayerPrefs.DeleteKey("IDstranice");
					PlayerPrefs.DeleteKey("stranica");
				}
				PlayerPrefs.SetInt("Like"+stranica, 1);
				PlayerPrefs.Save();
				SetActiveLikeFacebook(false);
				MyPlayer.AddMoney(nagrada);
				GameObject.Find("Plusici").particleSystem.Play();
				SoundManager.PlayPoeni();
			}
			else
			{
				Debug.Log("Vec lajkovao, ne moze 100 puta");
			}
		}
		else
		{
			Debug.Log("Nije lajkovao, sramota...");
		}
	}
	
	
//**********************************************  POSTAJE 

	public void SharePost(string text)
	{
		// Kept for UploadPhotoOnFacebook and for the retry that LoginCallback makes after a login.
		shareText = text;
		isOpenPage = false;
		if(FB.IsLoggedIn)
		{

			// Reads the user's permissions: a granted publish_actions uploads at once, and
			// anything else asks for it through a login.
			FB.API("/me/permissions", Facebook.HttpMethod.GET, delegate(FBResult response) 
		    {
				Debug.Log(response.Text);
				var dictionaryPermissions = Facebook.MiniJSON.Json.Deserialize(response.Text) as Dictionary<string, object>;
				var permissions = dictionaryPermissions["data"];
				bool findPublishAction = true;
				
				foreach (Dictionary<string, object> permission in (List<object>) permissions)
				{
				    if(permission["permission"].ToString()=="publish_actions")
					{
					    if (permission["status"].ToString() == "granted")
					    {
							UploadPhotoOnFacebook();
						}
					    else 
					    {	
							// The first miss asks for the permission, and LoginCallback then calls
							// SharePost again. A second miss clears the flag and stops, so a
							// refused permission does not loop.
							if(!isAlreadyCallGetPermisson)
							{
								isAlreadyCallGetPermisson = true;
								FB.Login("publish_actions", LoginCallback);
							}
							else
							{
								isAlreadyCallGetPermisson = false;
							}
						}
						findPublishAction = false;
						break;
					}
				}
				
				// A publish_actions entry missing from the list is handled the same as one not
				// granted.
				if(findPublishAction)
				{
					if(!isAlreadyCallGetPermisson)
					{
						isAlreadyCallGetPermisson = true;
						FB.Login("publish_actions", LoginCallback);
					}
					else
					{
						isAlreadyCallGetPermisson = false;
					}
				}
				
				return;
			}, null);
		}
		else
		{
			FacebookLogin();
		}
	}

	private void UploadPhotoOnFacebook()
	{
		Transform screenShootObeject = GameObject.Find("SLIKA textura").transform;
		// The photo is the main texture of the material on the SLIKA textura object, encoded as
		// PNG. A missing texture stops the post.
		Texture2D texture = screenShootObeject.renderer.material.mainTexture as Texture2D;
		byte[] bytes = texture != null ? texture.EncodeToPNG() : null;
		if(texture == null)
		{
			Debug.Log("Textura je prazna");
			return;
		}
		else
		{
			Debug.Log("Textura je :"+bytes.Length.ToString());
		}
		
		WWWForm wwwForm = new WWWForm();
		// A multipart form with the PNG under photo and the saved text under message, posted to
		// me/photos.
		wwwForm.AddBinaryData ("photo",bytes, "screenshoot.png");
		wwwForm.AddField("message", shareText);
		FB.API("me/photos", Facebook.HttpMethod.POST, PhotoCallback, wwwForm);
		Debug.Log("UploadPhotoOnFacebook "+shareText);
	}
	
	private void PhotoCallback(FBResult result)
	{
		
		// The player sees either the success text or the error string.
		if(result.Error==null)
		{
			SystemMessaging.Show.RegularMessage("Image posted");
		}
		else {
			Debug.Log("result.Error: "+result.Error);
			SystemMessaging.Show.RegularMessage(result.Error);
		}
		Debug.Log("PhotoCallback : " + result.Text);
	}

}
