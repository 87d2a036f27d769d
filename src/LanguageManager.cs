/*
 * Keeps the chosen UI language, loads its strings and fonts, and runs the scrolling language
 * picker. Start reads the saved language code, finds the scene object with that name and passes it
 * to setChangeLanguage. That method copies the object's sprite onto the language button, reloads
 * the static strings through RefreshTexts and restyles each label. Update handles the picker only
 * while languageActive is set by openLanguages: a tap on a layer 11 object selects that language,
 * while a vertical drag scrolls the holder with inertia.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ArabicSupport;

public class LanguageManager : MonoBehaviour {
	
	/// <summary>
	/// Language codes are scene object names such as "_en"; the two lists are matched by substring
	/// to pick a font.
	/// </summary>
	public static string chosenLanguage = "_en", 
		badLanguages = "_srb_rus_zh_jp_gre_ar_pol_tur",
		badLanguages2 = "_kor";
	
	public static string freeCoins  = "Free coins";
	public static string play = 	  "Play";
	public static string removeAds  = "Remove ads";
	public static string restore = 	  "Restore";
	public static string collect = 	  "Collect";
	
	public Font regularFont, 
		fallBackFont, 
		ludFont,
		koreanFont;
	
	public static string newStr = "New";
	public static string greatNewItems = "Great new items";
	public static string moreItems = "More items";
	public static string coming = "coming in";
	public static string share = "Share";
	public static string imageSaved = "Image saved to gallery";
	public static string newItemRecived = "New item received";
	public static string allItemsSake = "All items on sale";
	public static string dailyRewards = "Daily rewards";
	public static string shareText = "Look at the fabulous outfits my fashion model is wearing! How would you style her up? http://outfitstudio.example/app";
	public static string shareTextInstagram = "Look at the fabulous outfits my fashion model is wearing! How would you style her up? @outfitstudio";
	public static string buy = "Buy";
	public static string fortumo = "Pay By Mobile";
	
	GameObject lang_freeCoins,
										lang_freeCoins_InApp0,
										lang_freeCoins_InApp1,
										lang_freeCoins_InApp2,
										lang_freeCoins_InApp3,
										lang_freeCoins_InApp4,
										lang_play,
										lang_removeAds,
										lang_restore,
										lang_collect,
										lang_newStr,
										lang_greatNewItems,
										lang_moreItems,
										lang_coming,
										lang_share,
										lang_imageSaved,
										lang_newItemRecived,
										lang_allItemsSake,
										lang_dailyRewards;
	
	public static bool languageActive, 
		hasWhiteSpaces = true;
	
	bool startMov, 
		moving;
	GameObject clickedOn,
		languageHolder;
	Vector3 scaleSave;
	float startY,	
		forceY, 
		aspectRatio;
	
	
	void Awake()
	{
		// Renamed so other scripts can find it by the name "LanguageManager", and kept across
		// scene loads.
		transform.name = "LanguageManager";
		DontDestroyOnLoad(gameObject);
		languageHolder = GameObject.Find("Jezici slajder");
		
		// Pixels per world unit for this orthographic camera: a 1920 pixel high screen with
		// orthographicSize 5 gives 192.
		aspectRatio = Screen.height / (gameObject.camera.orthographicSize * 2);
		
		lang_freeCoins =	GameObject.Find("Free coins tekst");
		// The first child of each in-app button holds its label.
		lang_freeCoins_InApp0 = GameObject.Find("InAppGet_Button0").transform.GetChild(0).gameObject;
		lang_freeCoins_InApp1 = GameObject.Find("InAppGet_Button1").transform.GetChild(0).gameObject;
		lang_freeCoins_InApp2 = GameObject.Find("InAppGet_Button2").transform.GetChild(0).gameObject;

		lang_play =			GameObject.Find("Play");
		lang_removeAds =	GameObject.Find("RemoveAds");
		lang_restore =		GameObject.Find("Restore");
		lang_collect =		GameObject.Find("Collect");
		
		lang_share =		GameObject.Find("ShareButton").transform.GetChild(0).gameObject;
	}
	
	void Start () {
		
		if(PlayerPrefs.HasKey("choosenLanguage"))
		{
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		else
		{
			chosenLanguage = "_en";
		}
		
		// GameObject.Find returns only active objects, so the saved language's button must be
		// active when Start runs.
		setChangeLanguage(GameObject.Find(chosenLanguage));
	}
	
	void Update () {
		if(languageActive)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{	
				closeLanguages();
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				startMov = true;
				clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn != null)
				{
					// Only layer 11 objects count as language buttons; anything else is dropped,
					// so the press scales nothing.
					if(clickedOn.layer != 11)
						clickedOn = null;
					
					else
						AnimateButton(clickedOn, 1);
				}
				startY = Input.mousePosition.y;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				startY = 0;
				GameObject objRelease = RaycastFunct(Input.mousePosition);
				
				if(clickedOn != null) AnimateButton(clickedOn, 2); // Release
				
				// startMov is cleared once a press turns into a drag, so a drag never selects a
				// language even if it ends on the button it started on.
				if(!startMov) objRelease = null;
				
				if(objRelease != null && objRelease == clickedOn) // Exequte language
				{
					SoundManager.PlayClick();
					closeLanguages();
					// Saving the name makes this language the one Start loads next time.
					PlayerPrefs.SetString("choosenLanguage", clickedOn.name);
					PlayerPrefs.Save();
					setChangeLanguage(objRelease);
				}
			}
			else if(Input.GetMouseButton(0))
			{
				if(startMov)
				{
					// Moving more than 40 pixels vertically turns the press into a drag; startY is
					// reset so the first drag frame does not jump by those 40 pixels.
					if(Mathf.Abs(startY - Input.mousePosition.y) > 40f)
					{
						startMov = false;
						moving = true;
						startY = Input.mousePosition.y;
					}
				}
				else if(moving)
				{
					// Converts this frame's finger movement to half as many world units: with 192
					// pixels per unit, a 96 pixel move gives 96 / 384 = 0.25.
					forceY = (startY - Input.mousePosition.y) / (aspectRatio * 2);
					startY = Input.mousePosition.y;
				}
				
			}
			// Runs every frame while the panel is open, even without touch, so the holder keeps
			// gliding after release.
			if(forceY != 0)
			{
				// If the next step would take y above 23 or below -2, the force is replaced by a
				// 0.1 push the other way and the drag stops. At y 22.9 with forceY -0.5, the
				// target 23.4 is out of range, so forceY becomes 0.1.
				if(languageHolder.transform.position.y - forceY > 23f || languageHolder.transform.position.y - forceY < -2f)
				{
					forceY = -Mathf.Sign(forceY)*0.1f;
					moving = false;
				}
				languageHolder.transform.Translate(0, -forceY,0);
				// Shrinks the speed by 8% each frame, so a 0.25 step is about 0.1 after 11 frames.
				forceY = forceY*0.92f;
			}
		}
	}
	
	// Changing to new selected language
	void setChangeLanguage(GameObject rez)
	{
		GameObject.Find("ButtonLanguage").SpriteRenderer().sprite = rez.SpriteRenderer().sprite;
		chosenLanguage = rez.name;
		
		RefreshTexts();
		
		// A code found inside badLanguages, such as "_ar", uses fallBackFont; "_kor" uses
		// koreanFont; any other code, such as "_en", keeps regularFont.
		Font font = regularFont;
		
		if(badLanguages.Contains(chosenLanguage)) font = fallBackFont;
		else if(badLanguages2.Contains(chosenLanguage)) font = koreanFont;
		
		lang_freeCoins.TextMesh().font = font;
		// A TextMesh draws with its renderer's material, so the material is swapped to the new
		// font's material along with the font.
		lang_freeCoins.renderer.material = font.material;
		
		lang_freeCoins_InApp0.TextMesh().font = font;
		lang_freeCoins_InApp0.renderer.material = font.material;

		lang_freeCoins_InApp1.TextMesh().font = font;
		lang_freeCoins_InApp1.renderer.material = font.material;

		lang_freeCoins_InApp2.TextMesh().font = font;
		lang_freeCoins_InApp2.renderer.material = font.material;

		lang_play.TextMesh().font = font;
		lang_play.renderer.material = font.material;
		
		lang_removeAds.TextMesh().font = font;
		lang_removeAds.renderer.material = font.material;
		
		lang_restore.TextMesh().font = font;
		lang_restore.renderer.material = font.material;

		lang_collect.TextMesh().font = font;
		lang_collect.renderer.material = font.material;
		
		lang_share.TextMesh().font = font;
		lang_share.renderer.material = font.material;
		
		GameObject.Find("Kartica pokloni_2").GetComponent<Pokloni>().setFont(font);
		GameObject.Find("scroll_Camera").GetComponent<HorizontalMultyScroll>().setBuyFont(font);
		
		// On every language change, each label starts again from characterSize 0.01 with the newly
		// loaded string before AdjustFontSize runs.
		lang_freeCoins.TextMesh().characterSize=0.01f;

		lang_freeCoins.TextMesh().text = LanguageManager.freeCoins;
		lang_freeCoins.TextMesh().AdjustFontSize(true, true);
		
		lang_freeCoins_InApp0.TextMesh().characterSize=0.01f;
		lang_freeCoins_InApp0.TextMesh().text = LanguageManager.freeCoins;
		lang_freeCoins_InApp0.TextMesh().AdjustFontSize(true, true);
		
		lang_freeCoins_InApp1.TextMesh().characterSize=0.01f;
		lang_freeCoins_InApp1.TextMesh().text = LanguageManager.freeCoins;
		lang_freeCoins_InApp1.TextMesh().AdjustFontSize(true, true);
		
		lang_freeCoins_InApp2.TextMesh().characterSize=0.01f;
		lang_freeCoins_InApp2.TextMesh().text = LanguageManager.freeCoins;
		lang_freeCoins_InApp2.TextMesh().AdjustFontSize(true, true);
		
		lang_play.TextMesh().characterSize=0.01f;
		lang_play.TextMesh().text = LanguageManager.play;
		lang_play.TextMesh().AdjustFontSize(true, true);
		
		lang_removeAds.TextMesh().characterSize=0.01f;
		lang_removeAds.TextMesh().text = LanguageManager.removeAds;
		lang_removeAds.TextMesh().AdjustFontSize(true, true);
		
		lang_restore.TextMesh().characterSize=0.01f;
		lang_restore.TextMesh().text = LanguageManager.restore;
		lang_restore.TextMesh().AdjustFontSize(true, true);
		
		lang_collect.TextMesh().characterSize= 0.01f;
		lang_collect.TextMesh().text =	LanguageManager.collect;
		lang_collect.TextMesh().AdjustFontSize(true, true);
		
		lang_share.TextMesh().characterSize=0.01f;
		lang_share.TextMesh().text = share;
		lang_share.TextMesh().AdjustFontSize(true, true);
	}
	
	public void closeLanguages()
	{
		if(languageActive){
			// Plays the opening clip backward from just before its end to slide the panel out.
			transform.GetChild(0).GetChild(0).animation["Language ulazi"].normalizedTime = 0.9999f;
			transform.GetChild(0).GetChild(0).animation["Language ulazi"].speed=-1;
			transform.GetChild(0).GetChild(0).animation.Play("Language ulazi");
			languageActive = false;
		}
	}
	
	public void openLanguages()
	{
		// When the panel is already open, this closes it instead, so the language button toggles
		// the panel.
		if(!languageActive)
		{
			transform.GetChild(0).GetChild(0).animation["Language ulazi"].normalizedTime = 0;
			transform.GetChild(0).GetChild(0).animation["Language ulazi"].speed=1;
			transform.GetChild(0).GetChild(0).animation.Play("Language ulazi");
		
			languageActive = true;
		}
		else
		{
			closeLanguages();
		}
	}
	
	void AnimateButton(GameObject btn, int Onoff)
	{
		if(Onoff==1)
		{
			// The scale is kept in one field, taken on press and restored on release.
			scaleSave = btn.transform.localScale;
			btn.transform.localScale = scaleSave*0.8f;
		}
		else
		{
			btn.transform.localScale = scaleSave;
		}
	}
	
	GameObject RaycastFunct(Vector3 v)
	{					
		Ray ray = gameObject.camera.ScreenPointToRay (v+Vector3.forward*10);
		RaycastHit hit;
		
		// No layer mask is used here; the layer check happens in Update.
		if (Physics.Raycast(ray, out hit, 500))
		{
			return hit.transform.gameObject;
		}
		return null;
	}
	
	
	
	public static void RefreshTexts()
	{
		// Loads Resources/XML/Language plus the code, for example XML/Language_en, and parses it
		// as XML.
		TextAsset xmlText = (TextAsset) Resources.Load("XML/Language"+chosenLanguage);
		XElement xmldoc = XElement.Parse(xmlText.ToString());
		IEnumerable<XElement> xmlElement = xmldoc.Elements();
		
		// Strings are read by position among the root's child elements, not by element name, so
		// the file must list them in this order. If it has fewer than 18, ElementAt throws at the
		// first missing index, the catch logs it, and the remaining strings keep the previous
		// language's values.
		try
		{
			freeCoins 			= xmlElement.ElementAt(0).Value;
			play				= xmlElement.ElementAt(1).Value;
			removeAds			= xmlElement.ElementAt(2).Value;
			restore				= xmlElement.ElementAt(3).Value;
			collect				= xmlElement.ElementAt(4).Value;
			newStr 				= xmlElement.ElementAt(5).Value;
			greatNewItems		= xmlElement.ElementAt(6).Value;
			moreItems			= xmlElement.ElementAt(7).Value;
			coming				= xmlElement.ElementAt(8).Value;
			share				= xmlElement.ElementAt(9).Value;
			imageSaved			= xmlElement.ElementAt(10).Value;
			newItemRecived		= xmlElement.ElementAt(11).Value;
			allItemsSake		= xmlElement.ElementAt(12).Value;
			dailyRewards		= xmlElement.ElementAt(13).Value;
			shareText	= xmlElement.ElementAt(14).Value;
			shareTextInstagram = xmlElement.ElementAt(15).Value;
			buy					= xmlElement.ElementAt(16).Value;
			fortumo					= xmlElement.ElementAt(17).Value;
		}
		catch
		{
			Debug.Log("Error XML parssing....");
		}
		// Arabic strings are passed through ArabicFixer only after all of them have been loaded.
		if(chosenLanguage == "_ar")
		{
			freeCoins			= ArabicFixer.Fix(freeCoins, false,false);
			play				= ArabicFixer.Fix(play, false,false);
			removeAds			= ArabicFixer.Fix(removeAds, false,false);
			restore				= ArabicFixer.Fix(restore, false,false);
			collect				= ArabicFixer.Fix(collect, false,false);
			newStr				= ArabicFixer.Fix(newStr,false,false);
			greatNewItems		= ArabicFixer.Fix(greatNewItems,false,false);
			moreItems			= ArabicFixer.Fix(moreItems,false,false);
			coming				= ArabicFixer.Fix(coming,false,false);
			share				= ArabicFixer.Fix(share,false,false);
			imageSaved			= ArabicFixer.Fix(imageSaved,false,false);
			newItemRecived		= ArabicFixer.Fix(newItemRecived,false,false);
			allItemsSake		= ArabicFixer.Fix(allItemsSake,false,false);
			dailyRewards		= ArabicFixer.Fix(dailyRewards,false,false);
			shareText			= ArabicFixer.Fix(shareText,false,false);
			shareTextInstagram	= ArabicFixer.Fix(shareTextInstagram,false,false);
			buy					= ArabicFixer.Fix(buy,false,false);
			fortumo					= ArabicFixer.Fix(fortumo,false,false);
		}
	}
	
	
	/// <summary>
	/// Builds the string from its characters in reverse order, so "abc" becomes "cba".
	/// </summary>
	private static string ReverseString(string dText)
	{
		string reversed = String.Empty;
		foreach (Char c in dText.Reverse())
		{
			reversed += c.ToString();
		}
		return reversed;
	}
}
