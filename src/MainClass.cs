/*
 * Runs a dress-up scene. On start it reads category data from streaming assets and replays the
 * saved outfit. After that, each mouse or touch release is turned into a raycast hit, and the hit
 * collider's name picks the action: open a category, put a clothing model on the doll, change the
 * background, enter photo mode, take a cropped screenshot, or share and save that screenshot. The
 * worn models live in listGameObject, indexed by layer index. IzaberiItem replaces the entry at a
 * layer, shows and hides body parts through HidePartOfGirl, and records the choice with
 * Parser.AddListItem. ReadXMLItem must finish parsing categories before ReadTxtItemDressed replays
 * items, because the replay indexes Parser.getListCategories(). The screenshot flow stores UI
 * references in fields that CloseOkvirSlike later restores, so closing the photo frame relies on a
 * capture having run first.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller that links input, category loading, outfit state and the screenshot and share
/// flow.
/// </summary>
public class MainClass : MonoBehaviour {
	private HorizontalMultyScroll scroller;
	private RotateGirl rotationScript;
	/// <summary>
	/// Bag models for layer 4 are parented under one of these two holders, chosen in IzaberiItem by
	/// the last two characters of the model name.
	/// </summary>
	public GameObject holderTorbicaRame,
		holderTorbicaRuka,
		doll,
		itemPrefab;
	/// <summary>
	/// Its name keys the animation state on the doll and on every worn model, so their playback
	/// times and speeds can be kept in step.
	/// </summary>
	public AnimationClip clip;
	/// <summary>
	/// Most of these are looked up by name in Awake. screenShotChild, freeCoins, slikaj,
	/// switchCamera, holderPhoneCamera and holderTutorialGesture are set only when ScreenshotEncode
	/// runs, and CloseOkvirSlike uses them to undo what the capture hid.
	/// </summary>
	private GameObject phoneCamera,
		itemHolder,
		intro,
		okvirSlika,
		shareIkone,
		shareIkoneInstagram,
		shareIkoneWindows,
		screenShotChild,
		freeCoins,
		slikaj,
		switchCamera,
		holderPhoneCamera,
		holderTutorialGesture,
		postText,
		resetAccessories;
	/// <summary>
	/// Collider names from the press and the release. Most handlers act only when the two are
	/// equal, which makes a tap count only if it starts and ends on the same collider.
	/// </summary>
	private string clickedItem,
		releasedItem;
	/// <summary>
	/// -1 means no category has been opened yet. UbaciKategoriju then slides the scroll holder in
	/// fresh instead of swapping it, and photo mode skips the scroll holder animations.
	/// </summary>
	private int currentCategory = -1;
	/// <summary>
	/// Vertical offset used by DodajItem. It drops by 0.3 after each item, so items stack downward.
	/// </summary>
	private float rastojanje;
	/// <summary>
	/// listGameObject holds one worn model per layer index, and code addresses it by fixed indices
	/// such as 1, 2, 3, 4, 6, 7 and 8. listParticles is indexed by the same layer numbers.
	/// </summary>
	public List<GameObject> listGameObject,
		lisCategoryButtons,
		listBackgrounds,
		listParticles;
	public Dictionary<string,int> dicFile = new Dictionary<string, int>();
	/// <summary>
	/// isFreeToTapCategory is cleared when a category switch starts and set again once the category
	/// button animation ends. isIncialSetItem stays true while the saved outfit is replayed. During
	/// that time it stops IzaberiItem from recording choices, emitting particles or zooming the
	/// camera.
	/// </summary>
	private bool isFreeToTapCategory = true,
		isIncialSetItem = true;
	/// <summary>
	/// Number of the last written screenshot file. ScreenshotEncode advances it to the first free
	/// name, and SaveToGallery and ShareTo build the same path from it to reach that file.
	/// </summary>
	private int countScreenshot;
	public GameObject go_InAppButton,
		go_InAppButton1,
		go_InAppButton2,
		go_LeftMain,
		go_TrailCategory;
	/// <summary>
	/// Shared materials taken from the doll in Awake. Makeup and skin layers 9, 10 and 11 change
	/// them directly.
	/// </summary>
	public Material matGlava,matTelo,matOci;

	// Textboks and Keyboard
	private TouchScreenKeyboard keyBoard;
	/// <summary>
	/// Replaced by LanguageManager.shareText when a photo is taken, and by the keyboard text while
	/// the keyboard is open.
	/// </summary>
	private string keyboardText = "Share photo!";
	/// <summary>
	/// The only value assigned in this class is "0". Both the keyboard-done branch in Update and
	/// the ShareButton branch map it through the same switch.
	/// </summary>
	private string shareType = "0";//facebook trenutno jedino podrzano

	/// <summary>
	/// Uses the persistent copy only when the PlayerPrefs flag and the file both exist. Otherwise
	/// it falls back to the bundled default in streaming assets.
	/// </summary>
	private IEnumerator ReadTxtItemDressed(){
		string filePath;
		if(PlayerPrefs.HasKey("saveTxtDressed000") && File.Exists(Path.Combine(Application.persistentDataPath, "DressedItem.txt"))){
			filePath = Path.Combine(Application.persistentDataPath, "DressedItem.txt");
		}else{
			filePath = Path.Combine(Application.streamingAssetsPath, "XML/DressedItem.txt");
		}
		
		string text;
		// A streaming assets path that is a URL (it contains "://", as on Android) cannot be
		// opened with StreamReader, so it is fetched with WWW and the coroutine yields until the
		// download completes.
		if(filePath.Contains("://")) {
			WWW www = new WWW(filePath);
			yield return www;
			text = www.text;
		}
		else {
			// use for testing in editor
			using (StreamReader sr = new StreamReader (filePath)) {
				text = sr.ReadToEnd ();
			}
		}
		Debug.Log ("ReadTxtItemDressed");
		Debug.Log (text);
		Parser.LoadListItem (text);
		// On the first run, a placeholder "null" entry is added at layer 0 and the flag is saved,
		// so later runs prefer the persistent file when it exists.
		if(!PlayerPrefs.HasKey("saveTxtDressed000")){
			Parser.AddListItem("null",0,0);
			PlayerPrefs.SetInt("saveTxtDressed000",1);
			PlayerPrefs.Save ();
		}
		// Iterates a snapshot, so the enumeration is not affected if Parser.listItemDressed
		// changes while the started coroutines run.
		List<struct_ItemDressed> myListItemDressed = new List<struct_ItemDressed>();
		foreach(struct_ItemDressed tempItem in Parser.listItemDressed){
			myListItemDressed.Add(tempItem); //mycopy
		}
		foreach(struct_ItemDressed tempItem in myListItemDressed){
			// "null" entries are placeholders for empty layers and are never loaded.
			if(tempItem.itemName != "null"){
				Debug.Log ("IzaberiItem(tempItem.itemName, tempItem.category) = " + tempItem.itemName + ", "+tempItem.category);
				// Each saved item runs as its own IzaberiItem coroutine, one frame apart.
				// isIncialSetItem is still true here, so the category stored with the item is used
				// and nothing is re-recorded.
				StartCoroutine(IzaberiItem(tempItem.itemName, tempItem.category));
				yield return new WaitForEndOfFrame();
			}
		}
		// From here on, IzaberiItem records choices, emits particles and zooms the camera.
		isIncialSetItem = false; //njega setujemo na kraju ucitavanja odje
		// Aligns the animation time and rotation of every replayed model with the doll, so they do
		// not start out of step.
		sinhronizedTimesAnimation();
		Debug.Log ("SetResetDugmiciAccessories za 5 sec pozivamo");
		// Hides the reset button for each accessory layer that ended up empty, then deactivates
		// the whole reset holder until category 4 is opened.
		SetResetDugmiciAccessories();
	}

	/// <summary>
	/// Loads the body-part description for HidePartOfGirl, then hides the parts covered by the two
	/// named default models.
	/// </summary>
	private IEnumerator ReadXMLHideItem(){
		string filePath = Path.Combine(Application.streamingAssetsPath, "XML/Models.xml");
		Debug.Log(filePath);
		
		string text;
		if(filePath.Contains("://")) {
			WWW www = new WWW(filePath);
			yield return www;
			text = www.text;
		}
		else {
			// use for testing in editor
			using (StreamReader sr = new StreamReader (filePath)) {
				text = sr.ReadToEnd ();
			}
		}
		
		HidePartOfGirl.XmlModelsPart (text);
		HidePartOfGirl.Disable("1_GEO_Odeca_Majica01");
		HidePartOfGirl.Disable("1_GEO_Odeca_Pantalone01");
	}

	/// <summary>
	/// Parses the categories first, then chains ReadTxtItemDressed, so saved items are replayed
	/// only after the category lists they index exist.
	/// </summary>
	private IEnumerator ReadXMLItem(){
		string filePath = Path.Combine(Application.streamingAssetsPath, "XML/FinishSingleApp1.xml");
		
		string text;
		if(filePath.Contains("://")) {
			WWW www = new WWW(filePath);
			yield return www;
			text = www.text;
		}
		else {
			// use for testing in editor
			using (StreamReader sr = new StreamReader (filePath)) {
				text = sr.ReadToEnd ();
			}
		}
		
		Parser.XmlCategories (text);
		StartCoroutine(ReadTxtItemDressed());
	}

	string dataPathScreenshoot;
	/// <summary>
	/// GameObject.Find returns only active objects, so every lookup here runs before anything is
	/// deactivated. okvirSlika, shareIkone and shareIkoneWindows are turned off here right after
	/// being found, and postText is turned off in Start.
	/// </summary>
	void Awake() {
		dataPathScreenshoot = Application.persistentDataPath;
		holderTorbicaRame = GameObject.Find ("HolderTorbicaRame");
		holderTorbicaRuka = GameObject.Find ("HolderTorbicaRuka");
		doll = GameObject.FindGameObjectWithTag ("Devojka");
		itemHolder = GameObject.Find ("ItemHolder");
		phoneCamera = GameObject.Find ("PhoneCamera");
		intro = GameObject.Find ("INTRO 1");
		postText = GameObject.Find ("HolderTextInput");
		okvirSlika = GameObject.Find ("okvir slike");
		shareIkone = GameObject.Find ("Share IKONE");
		shareIkoneInstagram = shareIkone.transform.FindChild ("Share ikone_2").gameObject;
		shareIkoneWindows = GameObject.Find ("Share windows");
		resetAccessories = GameObject.Find ("Reset dugmici");
		// Wraps the default share text into the text box once, two seconds after load.
		Invoke ("PostaviText",2.0f);
		okvirSlika.SetActive (false);
		shareIkone.SetActive (false);
		Application.targetFrameRate = 60;
		// systemMemorySize is in megabytes. Devices reporting under 600 deactivate the named
		// object.
		if(SystemInfo.systemMemorySize<600){
			Debug.Log ("Gasim ogledalo za slabije uredjaje < 600MB");
			GameObject.Find ("Ogledalo sve").SetActive(false);
		}

		// Material index 0 of two doll parts and index 4 of the head. These are shared materials,
		// so edits reach every renderer using them.
		matGlava = doll.transform.FindChild("Glava").gameObject.renderer.sharedMaterials[0];
		matTelo = doll.transform.FindChild("Grudi_Gore").gameObject.renderer.sharedMaterials[0];
		matOci = doll.transform.FindChild("Glava").gameObject.renderer.sharedMaterials[4];

		shareIkoneWindows.SetActive (false);

	}

	/// <summary>
	/// Restarts the named animation from the beginning every 60 seconds for as long as the
	/// coroutine runs. It never exits on its own.
	/// </summary>
	IEnumerator FreeCoinsAnimacijaLoop(){
		GameObject freeCoins = GameObject.Find ("Free coins holder").transform.GetChild (0).gameObject;
		while(true){
			yield return new WaitForSeconds(60);
			freeCoins.animation["Free coins skace"].normalizedTime = 0.0f;
			freeCoins.animation["Free coins skace"].speed = 1.0f;
			freeCoins.animation.Play ();
		}
	}



	/// <summary>
	/// Uses the same layer-to-button mapping as the reset taps in Update and the checks in
	/// IzaberiItem: layer 8 is child 0, layer 7 is child 1, layer 6 is child 2 and layer 4 is child
	/// 3. A layer counts as empty when its object is inactive or its name starts with "empty".
	/// </summary>
	void SetResetDugmiciAccessories(){
		GameObject tempObj = listGameObject[8];
		if(!tempObj.activeSelf || tempObj.name.Substring(0,5) == "empty"){
			resetAccessories.transform.GetChild (0).renderer.enabled = false;
		}
		tempObj = listGameObject[7];
		if(!tempObj.activeSelf || tempObj.name.Substring(0,5) == "empty"){
			resetAccessories.transform.GetChild (1).renderer.enabled = false;
		}
		tempObj = listGameObject[6];
		if(!tempObj.activeSelf || tempObj.name.Substring(0,5) == "empty"){
			resetAccessories.transform.GetChild (2).renderer.enabled = false;
		}
		tempObj = listGameObject[4];
		if(!tempObj.activeSelf || tempObj.name.Substring(0,5) == "empty"){
			resetAccessories.transform.GetChild (3).renderer.enabled = false;
		}
		resetAccessories.SetActive (false);
	}

	/// <summary>
	/// postText is deactivated here, after Awake has found it.
	/// </summary>
	void Start () {
		postText.SetActive (false);
		Debug.Log ("Mathf.Clamp(10, 1, 3) = " + Mathf.Clamp (10, 1, 3));
		// Multi-touch stays off until photo mode turns it on.
		Input.multiTouchEnabled = false;

		MyPlayer.SetPlayer ();

		//dodajemo listener za event
		HorizontalMultyScroll.OnClicked += itemClecked;
		scroller = GameObject.Find ("scroll_Camera").GetComponent ("HorizontalMultyScroll") as HorizontalMultyScroll;
		rotationScript = GameObject.Find ("Main Camera2").GetComponent ("RotateGirl") as RotateGirl;

		//postavljamo poziciju holdera sa levim dugmici
		go_LeftMain.transform.parent.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x,go_LeftMain.transform.parent.position.y,go_LeftMain.transform.parent.position.z);

		// Only background 0 starts visible. The three background buttons keep exactly one active
		// by clearing all of them first.
		ClearAllBackgrpunds();
		listBackgrounds [0].SetActive (true);




		GameObject shortSS = GameObject.Find ("ScreenShot");
		// Places the screenshot button group 0.45 world units beyond the world x of the screen's
		// right edge.
		shortSS.transform.parent.parent.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x+0.45f,shortSS.transform.parent.parent.position.y,shortSS.transform.parent.parent.position.z);
		GameObject tempFree = GameObject.Find ("Free coins holder");
		// Once this holder is inactive, GameObject.Find cannot return it, which is why freeCoins
		// is null-checked in the screenshot code.
		tempFree.SetActive (false);

		//posto je dodata tapjoy lista ovo treba da spustimo
		go_InAppButton.transform.parent.localPosition = (new Vector3(-5.839348f,go_InAppButton.transform.parent.localPosition.y,go_InAppButton.transform.parent.localPosition.z));
		go_InAppButton1.transform.parent.localPosition = (new Vector3(-6.495648f,go_InAppButton1.transform.parent.localPosition.y,go_InAppButton1.transform.parent.localPosition.z));
		go_InAppButton2.transform.parent.localPosition = (new Vector3(-6.495648f,go_InAppButton2.transform.parent.localPosition.y,go_InAppButton2.transform.parent.localPosition.z));

		go_InAppButton.transform.FindChild ("coinIcon").gameObject.SetActive (false);
		go_InAppButton1.transform.FindChild ("coinIcon").gameObject.SetActive (false);
		go_InAppButton2.transform.FindChild ("coinIcon").gameObject.SetActive (false);


		//Popunjavamo listu sa podacima
		StartCoroutine (ReadXMLItem ());
		StartCoroutine (ReadXMLHideItem ());
	}

	/// <summary>
	/// Shows the in-app panel by playing its animation forward from 0, and hides it by playing the
	/// same clip backward from 1 with speed -1. The like button is toggled with it.
	/// </summary>
	public void showInApp(bool show){
		if (show) {
			SoundManager.PlayPopout();
			go_InAppButton.animation ["Inapp izlazi"].normalizedTime = 0.0f;
			go_InAppButton.animation ["Inapp izlazi"].speed = 1.0f;
			go_InAppButton.animation.Play ();
			GameObject.Find ("FacebookManager").GetComponent<FacebookManager> ().SetActiveLikeFacebook (true);
		
		} else {
			go_InAppButton.animation ["Inapp izlazi"].normalizedTime = 1.0f;
			go_InAppButton.animation ["Inapp izlazi"].speed = -1.0f;
			go_InAppButton.animation.Play ();	
			GameObject.Find ("FacebookManager").GetComponent<FacebookManager> ().SetActiveLikeFacebook (false);
		}
	}

	/// <summary>
	/// Measures by writing the growing line into the TextMesh and comparing the renderer's half
	/// width (extents.x) with bound. A word that pushes the line past bound starts a new line.
	/// Example with bound 0.8: for "aa bb cc", if "aa bb " measures 0.85, the result is "aa \nbb cc
	/// ". The TextMesh is left holding only the last measured line, so the caller must assign the
	/// returned text afterwards.
	/// </summary>
	private string WrapKeyboardText(string text, TextMesh texmesh, float bound){
		string[] words = text.Split(' ');
		string final = string.Empty;
		string tempLine = string.Empty;
		for(int ind = 0; ind < words.Length; ind ++){
			tempLine += words[ind] + " ";
			texmesh.text = tempLine;
			if(texmesh.renderer.bounds.extents.x>bound){
				tempLine = words[ind] + " ";
				final += "\n" + words[ind] + " ";
			}else{
				final += words[ind] + " ";
			}
		}
		return final;
	}

	/// <summary>
	/// Measures and writes into the same TextMesh child of postText.
	/// </summary>
	private void PostaviText(){
		postText.transform.GetChild (0).GetComponent<TextMesh>().text = WrapKeyboardText(keyboardText,postText.transform.GetChild (0).GetComponent<TextMesh>(),0.8f);
	}

	void Update () {
		// While the native keyboard is open, it is polled every frame. Each text change re-wraps
		// the displayed text on the next Invoke tick.
		if(keyBoard != null){
			if(keyboardText != keyBoard.text){
				keyboardText = keyBoard.text;
				Invoke ("PostaviText",0.001f);
			}
			if(keyBoard.done){//doslo je do unosa, kada se pritisne neka od opcija
				Debug.Log("keyBoard.done");
				// The keyboard reference is dropped before sharing, so this branch runs only once
				// per input session.
				keyBoard = null;
				postText.SetActive(false);
				shareIkone.SetActive(true);
				
				switch(shareType){
				case "0":
					ShareTo("ShareToFacebook");
					break;
				case "1":
					ShareTo("ShareToTwitter");
					break;
				case "2":
					ShareTo("ShareToInstagram");
					break;
				}
			}
		}
		// The back key closes the topmost open element first. Panels are judged open by their
		// local y position (daily rewards below 0.2, gift card and in-app panel below -2.9),
		// followed in order by the keyboard, the text box, the photo frame and the gallery. With
		// nothing open it shows an ad and returns to the intro.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			
			if (!intro.transform.FindChild ("Camera intro").gameObject.activeSelf) {
				Debug.Log(string.Concat("GameObject.Find(\"Claim money_2\").transform.localScale.y = ", GameObject.Find ("Claim money_2").transform.localScale.y));
				Debug.Log(string.Concat("GameObject.Find(\"Kartica pokloni_2\").transform.localScale.y = ", GameObject.Find ("Kartica pokloni_2").transform.localScale.y));
				Debug.Log(string.Concat("go_InAppButton.transform.localScale.y = ", go_InAppButton.transform.localScale.y));
				if(GameObject.Find ("Claim money_2").transform.localPosition.y < 0.2f){
					GameObject.Find ("Claim money_2").GetComponent<DailyRewards>().GetDailyRewards();
				}else if (GameObject.Find ("Kartica pokloni_2").transform.localPosition.y < -2.9f) {
					GameObject.Find ("Kartica pokloni_2").GetComponent<Pokloni> ().ClosePokloni ();
				} else if (go_InAppButton.transform.localPosition.y < -2.9f) {
					showInApp (false);
				} else if (keyBoard != null){
					keyBoard.active = false;
					keyBoard = null;
					postText.SetActive (false);
					shareIkone.SetActive (true);
				} else if (postText.activeSelf){
					postText.SetActive (false);
					shareIkone.SetActive (true);
				} else if (shareIkone.transform.GetChild(0).renderer.enabled && shareIkone.transform.GetChild(0).gameObject.activeSelf){
					StartCoroutine(CloseOkvirSlike());
				} else if(GameObject.Find ("ScreenShotClose").renderer.enabled){
					CloseGallery();
				} else {
					Parser.ShowAd("BackMenu");
					intro.transform.FindChild ("Camera intro").gameObject.SetActive (true);
					intro.transform.FindChild ("Camera intro").GetComponent<Intro>().animator.SetInteger("Start", 2);
				}
			} else {
				// While the intro camera is active, back shows the exit ad unless the language
				// screen is active.
				if(!LanguageManager.languageActive)
					Parser.ShowAd("Exit");
			}
		}


		if (Input.GetMouseButtonDown (0)) {
			// RaycastFunction returns an empty string while the intro is active or when nothing is
			// hit. Split then yields a single empty word, so no branch below matches.
			clickedItem = RaycastFunction (Input.mousePosition);
		} else if (Input.GetMouseButtonUp (0)) {
			releasedItem = RaycastFunction (Input.mousePosition);
			// The first "_"-separated part of the pressed collider's name picks the handler. For
			// example, "Category_4" gives words[0] "Category" and words[1] "4".
			string[] words = clickedItem.Split(new[] { "_" }, StringSplitOptions.None);
			Debug.Log ("podigao sa "+ words[0]+" - releasedItem: "+releasedItem+" - clickedItem: "+clickedItem);
			if(words[0] == "Category"){
				Parser.ShowAd("Click");
				ZoomGirlOut();
				// Requires the same collider on press and release and no category switch already
				// running.
				if(clickedItem == releasedItem && isFreeToTapCategory){
					SoundManager.PlayCategory();
					int index = int.Parse(words[1]);
					StartCoroutine(UbaciKategoriju(index));
					// Category 4 slides the accessory reset buttons in. Any other category slides
					// them out, but only if they are currently shown, which is judged by the local
					// y of one button being below 0.
					if(index == 4){
						//ACCESSORIES
						resetAccessories.SetActive(true);
						resetAccessories.animation["Reset idugmici izlaze"].normalizedTime = 0.0f;
						resetAccessories.animation["Reset idugmici izlaze"].speed = 1.0f;
						resetAccessories.animation.Play ("Reset idugmici izlaze");
					}else 
						if(resetAccessories.transform.FindChild("DUGMICI dressup malecki_13").transform.localPosition.y<0.0f){
							//movouce na dole
							resetAccessories.animation["Reset idugmici izlaze"].normalizedTime = 0.99999f;
							resetAccessories.animation["Reset idugmici izlaze"].speed = -1.0f;
							resetAccessories.animation.Play ("Reset idugmici izlaze");
					}
				}
			}else
			if (words[0] == "DUGMICI dressup malecki"){
				SoundManager.PlayClick();
				int numBut = int.Parse(words[1]);
				int layerIndex = -1;
				switch(numBut)
				{
				case 11:
					layerIndex = 8;
					resetAccessories.transform.GetChild(0).renderer.enabled = false;
					break;
				case 12:
					layerIndex = 7;
					resetAccessories.transform.GetChild(1).renderer.enabled = false;
					break;
				case 13:
					layerIndex = 6;
					resetAccessories.transform.GetChild(2).renderer.enabled = false;
					break;
				case 14:
					layerIndex = 4;
					resetAccessories.transform.GetChild(3).renderer.enabled = false;
					break;
				}

				if(layerIndex != -1){
					GameObject tempObj = listGameObject[layerIndex];
					// Only an active model is cleared. Its covered body parts are shown again, the
					// model is deactivated, and "null" is recorded for that layer.
					if(tempObj.activeSelf){
						Debug.Log("indexOfLayer: " + layerIndex + "  HidePartOfGirl.Enable( "+tempObj.name +" )  ");
						HidePartOfGirl.Enable(tempObj.name);
						tempObj.SetActive(false);
						Parser.AddListItem("null",0,layerIndex);
					}
				}
			}else if (words[0] == "InApp"){
				ZoomGirlOut();
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					showInApp(true);
				}
			}else if (words[0] == "InAppGet"){
				SoundManager.PlayClick();//InAppGet_Button0
				//neko je kliknuo na buy now dugme
				ZoomGirlOut();
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					showInApp(false);
				}
				// Button0 maps to "medium" and opens the offer wall, and Button1 maps to "large"
				// and calls PlayVideoV4VC. The other names are set but have no action below.
				string tempButName = "mega";
				switch(words[1])
				{
				case "Button0":
					tempButName = "medium";
					break;
				case "Button1":
					tempButName = "large";
					break;
				case "Button3":
					tempButName = "tapjoy";
					break;
				case "Button4":
					tempButName = "fortumo";
					break;
				}
				// Without a connection, Update returns here. Nothing else follows in this frame's
				// handling.
				if(!SystemMessaging.CheckForInternetConnection()){
					return;
				}
				if(tempButName == "medium"){
					TapjoyPlugin.ShowOffers();
				}
				else if(tempButName == "large"){
					PlayVideoV4VC();
				}
			}else if (words[0] == "Free coins dugme"){
				SoundManager.PlayClick();//InAppGet_Button0
				TapjoyPlugin.ShowOffers();
			}else if (words[0] == "Claim money"){
				GameObject.Find ("Claim money_2").GetComponent<DailyRewards>().GetDailyRewards();
			}else if (words[0] == "Kartica pokloni"){
				if (!intro.transform.FindChild ("Camera intro").gameObject.activeSelf) {
					GameObject.Find ("Kartica pokloni_2").GetComponent<Pokloni> ().ClosePokloni ();
				}
			}else if (words[0] == "Plane016"){
				ZoomGirlOut();
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					showInApp(false);
				}
			}else if (words[0] == "Pozadina dugme1"){
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					SoundManager.PlayClick();
					ClearAllBackgrpunds();
					listBackgrounds[2].SetActive(true);
					phoneCamera.GetComponent<PhoneCamera>().ResizeMinThumb();
				}
			}else if (words[0] == "Pozadina dugme002"){
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					SoundManager.PlayClick();
					ClearAllBackgrpunds();
					listBackgrounds[1].SetActive(true);
					phoneCamera.GetComponent<PhoneCamera>().ResizeMinThumb();
				}
			}else if (words[0] == "Pozadina dugme003") {
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					SoundManager.PlayClick();
					ClearAllBackgrpunds();
					listBackgrounds[0].SetActive(true);
					phoneCamera.GetComponent<PhoneCamera>().ResizeMinThumb();
				}
			}else if (words[0] == "CameraPlay") {
				if(clickedItem == releasedItem){//nije radjeno u kategoriji
					SoundManager.PlayClick();
					phoneCamera.GetComponent<PhoneCamera>().ResizeMaxThumb();
				}
			}else if (words[0] == "ScreenShot") {
				ZoomGirlOut();
				// Enters photo mode and renames the button to "ScreenShotPlay". Later taps on it
				// then route to the CloseGallery branch, and CloseGallery finds it by that name.
				if(clickedItem == releasedItem){
					phoneCamera.GetComponent<PhoneCamera>().ShowThumb();
					MyPlayer.isInPhotoMode = true;
					Input.multiTouchEnabled = true;
					GameObject.Find ("ScreenShotClose").renderer.enabled = true;
					SoundManager.PlayPopout();
					GameObject s = GameObject.Find("ScreenShot");
					s.renderer.enabled = false;
					s.name = "ScreenShotPlay";
					s.animation.Play("slikaj dugme kad je stisnuto");
					s.animation.Stop("slikaj dugme lebdi");
					GameObject tempPar = s.transform.parent.gameObject;
					tempPar.animation["anim_screenShotRight"].normalizedTime = 0.0f;
					tempPar.animation["anim_screenShotRight"].speed = 1.0f;
					tempPar.animation.Play("anim_screenShotRight");
					tempPar.animation["Foto mode"].normalizedTime = 0.0f;
					tempPar.animation["Foto mode"].speed = 1.0f;
					tempPar.animation.PlayQueued("Foto mode");
					go_LeftMain.animation["anim_LeftHolde"].normalizedTime = 0.0f;
					go_LeftMain.animation["anim_LeftHolde"].speed = 1.0f;
					go_LeftMain.animation.Play("anim_LeftHolde");
					// The scroll holder slides out only if a category has been opened, since
					// otherwise it was never shown.
					if(currentCategory != -1){
						scroller.go_scrollHolder.animation["anim_scrollHolder"].normalizedTime = 1.0f;
						scroller.go_scrollHolder.animation["anim_scrollHolder"].speed = -1.0f;
						scroller.go_scrollHolder.animation.Play("anim_scrollHolder");
					}
					//Resetuje se
					resetAccessories.SetActive(false);
				}
			}else if (words[0] == "ScreenShotClose" || words[0] == "ScreenShotPlay"){
				if(clickedItem == releasedItem){
					CloseGallery();
				}
			}else if (clickedItem == "Interfejs splash ekran_3") {
				// Takes a picture only while the phone camera preview is visible.
				if(clickedItem == releasedItem && phoneCamera.renderer.enabled){
					SoundManager.PlayShutter();
					keyboardText = LanguageManager.shareText;
					Invoke ("PostaviText",0.1f);
					GameObject.Find ("Blic").GetComponent<Blic> ().opaliBlic ();
					// Capture runs as a coroutine, because it must wait for the frame to render
					// and the flash to finish.
					StartCoroutine(ScreenshotEncode());
				}
			}else if (clickedItem == "Share ikone_3") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					SaveToGallery();
				}
			}else if (clickedItem == "Share ikone_0") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					shareType = "0";//facebook
					ShowPostText();
				}
			}else if (clickedItem == "ShareButton") {
				if(clickedItem == releasedItem){
					postText.SetActive(false);
					shareIkone.SetActive(true);
					// Same share dispatch as when the keyboard finishes.
					switch(shareType){
					case "0":
						ShareTo("ShareToFacebook");
						break;
					case "1":
						ShareTo("ShareToTwitter");
						break;
					case "2":
						ShareTo("ShareToInstagram");
						break;
					}
				}
			}else if (clickedItem == "LikeFacebook") {
				SoundManager.PlayClick();
				Debug.Log("LikeFacebook");
				GameObject.Find ("FacebookManager").GetComponent<FacebookManager> ().OpenPage ();
			} else if (clickedItem == "GetTastature") {
				if(clickedItem == releasedItem){
					ShowTastature();
				}
			}else if (clickedItem == "Share ikone_1") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					ShareTo ("ShareToTwitter");
				}
			}else if (clickedItem == "Share ikone_2") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					ShareTo ("ShareToInstagram");
				}
			//Poslednji if nakon Share ikone_2 pritisnuli smo na Close dugme od okvira Share slike
			}else if (words[0] == "ShareClose") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					// Closes the native keyboard if it is open before returning to the share
					// icons.
					if(keyBoard != null){
						keyBoard.active = false;
						keyBoard = null;
					}
					postText.SetActive (false);
					shareIkone.SetActive (true);
				}
			}else if (clickedItem == "OkvirSlikeClose") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					StartCoroutine(CloseOkvirSlike());
				}
			}else if (clickedItem == "Interfejs splash ekran_6") {
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					phoneCamera.GetComponent<PhoneCamera>().SwitchCamera();
				}
			}else if (words[0] == "Back"){
				if(clickedItem == releasedItem){
					SoundManager.PlayClick();
					Parser.ShowAd("BackMenu");
					intro.transform.FindChild ("Camera intro").gameObject.SetActive (true);
					intro.transform.FindChild ("Camera intro").GetComponent<Intro>().animator.SetInteger("Start", 2);
				}
			}
		}
	}

	/// <summary>
	/// Calls the named method on the current Android activity through JNI. Any exception, for
	/// example when not running on Android, is caught and only logged.
	/// </summary>
	public void GetInApp_Jar ()
	{
		if(!SystemMessaging.CheckForInternetConnection()){
			return;
		}
		try {
			SoundManager.PlayClick ();
			Debug.Log ("+++++++++++++++++++++++++++++++ Zovem Funkciju: GetJar");

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("GetJar");
				}
			}
		} catch {
			Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Zovem Funkciju: GetJar");
		}
	}

	
	/// <summary>
	/// Reverses photo mode. If no "ScreenShotPlay" object exists, it stops after hiding the close
	/// button.
	/// </summary>
	private void CloseGallery(){
		phoneCamera.GetComponent<PhoneCamera>().ResizeMinThumb();
		phoneCamera.GetComponent<PhoneCamera>().HideThumb();
		Parser.ShowAd("BackPhoto");
		MyPlayer.isInPhotoMode = false;
		Input.multiTouchEnabled = false;
		ZoomGirlOut();
		SoundManager.PlayClick();
		GameObject.Find ("ScreenShotClose").renderer.enabled = false;
		GameObject s = GameObject.Find("ScreenShotPlay");
		if(s == null){
			return;
		}
		s.renderer.enabled = true;
		s.name = "ScreenShot";
		s.animation.Play("slikaj dugme lebdi");
		GameObject tempPar = s.transform.parent.gameObject;
		tempPar.animation.Stop("Foto mode");
		tempPar.animation.Stop("anim_screenShotRight");

		// The first reverse clip plays at once from its end. The second is queued with
		// CompleteOthers, so the photo-mode clip rewinds only after the first finishes. The .9999
		// start keeps each clip just inside its end so it plays backward.
		AnimationState StateAnimation  = tempPar.animation.PlayQueued ("anim_screenShotRight",QueueMode.PlayNow);
		StateAnimation.speed = -1f;
		StateAnimation.normalizedTime = .9999f;
		
		AnimationState StateAnimation2  = tempPar.animation.PlayQueued ("Foto mode",QueueMode.CompleteOthers);
		StateAnimation2.speed = -1f;
		StateAnimation2.normalizedTime = .9999f;
		
		go_LeftMain.animation["anim_LeftHolde"].normalizedTime = 1.0f;
		go_LeftMain.animation["anim_LeftHolde"].speed = -1.0f;
		go_LeftMain.animation.Play("anim_LeftHolde");
		if(currentCategory != -1){
			scroller.go_scrollHolder.animation["anim_scrollHolder"].normalizedTime = 0.0f;
			scroller.go_scrollHolder.animation["anim_scrollHolder"].speed = 1.0f;
			scroller.go_scrollHolder.animation.Play("anim_scrollHolder");
		}
		// Accessory reset buttons come back only when category 4 is the open one.
		if(currentCategory == 4){
			resetAccessories.SetActive(true);
		}
	}





	/// <summary>
	/// Copies the doll's normalized time and rotation onto every worn model that has an Animation
	/// component, so replayed or swapped models move in step.
	/// </summary>
	private void sinhronizedTimesAnimation(){
		foreach(GameObject tempGo_child in listGameObject){
			if(tempGo_child.animation!=null){
				tempGo_child.animation[clip.name].normalizedTime = doll.animation[clip.name].normalizedTime;
				
				doll.animation[clip.name].normalizedTime = tempGo_child.animation[clip.name].normalizedTime;
				
				tempGo_child.transform.rotation = doll.transform.rotation;
			}
		}
	}

	/// <summary>
	/// itemClecked calls this with 0 to freeze all animations while a model is swapped. Each
	/// completion path of IzaberiItem calls it with 1, which resumes playback and re-synchronises
	/// times.
	/// </summary>
	private void setAllSpeed(int speedSet){
		doll.animation[clip.name].speed = speedSet;
		foreach(GameObject tempGo_child in listGameObject){
			if(tempGo_child.animation!=null){//nekad nevalja
				tempGo_child.animation[clip.name].speed = speedSet;
			}
		}
		if(speedSet == 1){
			sinhronizedTimesAnimation();
		}
	}
	
	/// <summary>
	/// Taps are ignored while the intro camera is active.
	/// </summary>
	private string RaycastFunction(Vector3 vector){
		if(intro.transform.FindChild ("Camera intro").gameObject.activeSelf){
			return string.Empty;
		}
		// 1 << 4 is 16. The inverted mask hits every layer except 4, Unity's built-in Water layer,
		// where IzaberiItem puts clothing models so they do not catch taps.
		int layerMask = 1 << 4;
		//obrnem masku u neogativni broj
		layerMask = ~layerMask;
		Ray ray = Camera.main.ScreenPointToRay(vector);
		RaycastHit hit;
		if (Physics.Raycast (ray,out hit,500,layerMask)) {
			return hit.collider.name;
		}
		return string.Empty;
	}


	/// <summary>
	/// Instantiates under itemHolder, 0.3 lower than the previous item, and names it "item_" plus
	/// the index. It uses the thumbnail texture unless the thumbnail is "null", in which case it
	/// picks a random colour.
	/// </summary>
	private void DodajItem(GameObject item, struct_Item dataItem, int index){
		GameObject obj = Instantiate (item) as GameObject;
		obj.transform.parent = itemHolder.transform;
		obj.transform.localPosition = Vector3.zero + new Vector3(0.0f,rastojanje,0.2f);
		rastojanje = rastojanje - 0.3f;
		obj.name = "item_" + index;
		if(dataItem.thumbnail != "null"){
			obj.renderer.material.mainTexture = Resources.Load("GenTextures/"+dataItem.thumbnail) as Texture2D;
		}else{
			obj.renderer.material.color = new Color(UnityEngine.Random.Range(0.0f,1.0f),UnityEngine.Random.Range(0.0f,1.0f),UnityEngine.Random.Range(0.0f,1.0f));
		}
	}


	/// <summary>
	/// Always waits at least one frame before checking isPlaying, so a clip started in the same
	/// frame is seen. One extra frame follows after the clip stops.
	/// </summary>
	private IEnumerator WaitForAnimation(Animation go_temp){
		do{
			yield return null;
		} while(go_temp.isPlaying);
		yield return null;
	}

	private IEnumerator WaitForAnimation2(GameObject go_temp){
		do{
			yield return null;
		} while(go_temp.animation.isPlaying);
	}

	/// <summary>
	/// Re-enables category taps once the given object's animation stops. UbaciKategoriju relies on
	/// this to undo its lock.
	/// </summary>
	private IEnumerator WaitForAnimation(GameObject go_temp){
		do{
			yield return null;
		} while(go_temp.animation.isPlaying);
		isFreeToTapCategory = true;
	}

	/// <summary>
	/// Reopens the current category to refresh the item list, then slides in the gift card panel.
	/// </summary>
	public void ResetCategory () {
		if(currentCategory >= 0){
			StartCoroutine(UbaciKategoriju(currentCategory));
		}
		SoundManager.PlayPopout();
		GameObject.Find ("Kartica pokloni_2").GetComponent<Pokloni>().setMaterials();
		GameObject.Find ("Kartica pokloni_2").animation ["Inapp izlazi"].normalizedTime = 0.0f;
		GameObject.Find ("Kartica pokloni_2").animation ["Inapp izlazi"].speed = 1.0f;
		GameObject.Find ("Kartica pokloni_2").animation.Play ("Inapp izlazi");
	}

	
	/// <summary>
	/// Steps run in order: lock category taps; rewind the old button and slide the scroll holder
	/// out (or in, on the first open); switch currentCategory; wait for the trail animation; refill
	/// the scroller with the new item count; slide the holder back in; then wait for the button
	/// animation, which unlocks taps.
	/// </summary>
	private IEnumerator UbaciKategoriju(int index){
		bool isCategoryLessZero = false;
		go_TrailCategory.animation.Play();
		isFreeToTapCategory = false;//sprecavamo pritiskanje kategorija u otkucaju sata dok traje animacija
		Debug.Log ("index dugmeta: " + index);
		Debug.Log ("Ubaci kategoriju: "+lisCategoryButtons.Count);
		if(currentCategory >= 0){
			GameObject go_currentCategory = lisCategoryButtons [currentCategory];
			go_currentCategory.animation["dugme pretisnuto nestalo"].normalizedTime = 1.0f;
			go_currentCategory.animation["dugme pretisnuto nestalo"].speed = -1.0f;
			go_currentCategory.animation.Play("dugme pretisnuto nestalo");
			
			// While in photo mode the scroll holder stays hidden, so it is not animated here or
			// when sliding back in.
			if(!GameObject.Find ("ScreenShotClose").renderer.enabled){
				AnimationState StateAnimation = scroller.go_scrollHolder.animation.PlayQueued ("anim_scrollHolder",QueueMode.PlayNow);
				StateAnimation.speed = -1f;
				StateAnimation.normalizedTime = .9999f;
			}
		}else{
			scroller.go_scrollHolder.animation.Play();
			isCategoryLessZero = true;
		}
		currentCategory = index;
		// Parser keeps its own copy of the open category.
		Parser.currentCategory = currentCategory;
		GameObject go_tempKategorija = lisCategoryButtons [currentCategory];
		go_tempKategorija.animation["dugme pretisnuto nestalo"].normalizedTime = 0.0f;
		go_tempKategorija.animation["dugme pretisnuto nestalo"].speed = 1.0f;
		go_tempKategorija.animation.Play("dugme pretisnuto nestalo");

		yield return StartCoroutine(WaitForAnimation2(go_TrailCategory));//data prebrza
		Debug.Log ("+++++++++++++++++yield return StartCoroutine(WaitForAnimation2(go_TrailCategory))");

		// Waits for the scroller's setScroll coroutine, which receives the number of items in the
		// new category.
		yield return scroller.StartCoroutine("setScroll", Parser.getListCategories()[index].listItems.Count);
		Debug.Log ("yield return scroller.StartCoroutine(setScroll, (Parser.getListCategories()[index] as Category).listItems.Count);");
		
		// On the first open the holder was already played forward above, so it is not queued
		// again.
		if(!isCategoryLessZero && !GameObject.Find ("ScreenShotClose").renderer.enabled){
			AnimationState StateAnimation = scroller.go_scrollHolder.animation.PlayQueued ("anim_scrollHolder",QueueMode.CompleteOthers);
			StateAnimation.speed = 1f;
			StateAnimation.normalizedTime = .0f;
		}

		yield return StartCoroutine(WaitForAnimation(go_tempKategorija));
		Debug.Log ("yield return StartCoroutine(WaitForAnimation(go_tempKategorija));");
		Resources.UnloadUnusedAssets();
		Debug.Log ("Resources.UnloadUnusedAssets();");
	}


	/// <summary>
	/// ind indexes the open category's items. The visible quad is found by ind modulo
	/// HorizontalMultyScroll.brojQuadova; if that were 5, item 7 would map to "item0_2". Paid items
	/// only show a buy button, while free ones freeze animations and start the swap.
	/// </summary>
	public void itemClecked(int ind){
		Debug.Log ("Dobili smo event " + ind);
		struct_Item tempItem = Parser.getListCategories()[currentCategory].listItems[ind];
		if(!tempItem.isFree){
			GameObject.Find ("item0_" + (ind%HorizontalMultyScroll.brojQuadova)).GetComponent<QuadItem>().showBuyButton(tempItem);
		}else{
			SoundManager.PlayClick();
			scroller.resetBuyRendererInScrolls();
			setAllSpeed(0);
			StartCoroutine(IzaberiItem("item_" + ind, currentCategory));
		}
	}


	private void ClearAllBackgrpunds(){
		foreach(GameObject go_background in listBackgrounds){
			go_background.SetActive(false);
		}
	}


	/// <summary>
	/// The name carries the item index after the "_", for example "item_7" gives 7. During replay
	/// the saved category picks the item; afterwards the open category is used and the choice is
	/// recorded.
	/// </summary>
	private IEnumerator IzaberiItem(string name, int kategorija){
		string[] imena = name.Split(new[] { "_" }, StringSplitOptions.None);
		int index = int.Parse(imena[1]);
		struct_Item tempItem;
		if(isIncialSetItem){
			tempItem = Parser.getListCategories()[kategorija].listItems[index];
		}else{
			tempItem = Parser.getListCategories()[currentCategory].listItems[index];
			Parser.AddListItem(name,kategorija,tempItem.layerIndex);
		}
		// From here kategorija holds the item's layer index, not its category.
		kategorija = tempItem.layerIndex;
		// Layers 4, 6, 7 and 8 show their accessory reset button. Layers 9, 10 and 11 change
		// materials only and load no model.
		if(kategorija == 4){//dipnuli smo accessories kat => treba da pokazemo dugmice
			resetAccessories.transform.GetChild(3).renderer.enabled = true;
		}else if (kategorija == 6){
			resetAccessories.transform.GetChild(2).renderer.enabled = true;
		}else if (kategorija == 7){
			resetAccessories.transform.GetChild(1).renderer.enabled = true;
		}else if (kategorija == 8){
			resetAccessories.transform.GetChild(0).renderer.enabled = true;
		}else if (kategorija == 9 || kategorija == 10 || kategorija == 11){
			if(!isIncialSetItem){
				ZoomGirlIn(0);
			}
			// Waits one frame before loading the texture.
			yield return null;
			// Layer 9 sets the head's decal texture, layer 10 replaces the eye texture, and layer
			// 11 tints the body and head with the item colour at full alpha.
			if(kategorija == 9){
				Texture sminkaTex = Resources.Load("SminkaTexture/"+ tempItem.texture) as Texture2D;
				matGlava.SetTexture("_DecalTex",sminkaTex);
			}else if(kategorija == 10){
				Texture ociTex = Resources.Load("SminkaTexture/"+ tempItem.texture) as Texture2D;
				matOci.mainTexture = ociTex;
			}else if(kategorija == 11){
				Color colorCurrent = new Color(tempItem.color.r, tempItem.color.g, tempItem.color.b, 1.0f);
				matTelo.color = colorCurrent;
				matGlava.color =  colorCurrent;
			}
			setAllSpeed(1);
			yield break;
		}
		
		// The old model is taken out of listGameObject here and put back at the same index on both
		// later paths, either restored on a load failure or replaced by the new model. Indices
		// above it are shifted until then.
		GameObject tempObj = listGameObject[kategorija];
		listGameObject.RemoveAt(kategorija);
		// Replay skips particles and zoom. Layers 0, 4 and 8 emit no particles; layer 1 also emits
		// at 0, and layer 3 also emits at 0 and 2.
		if(!isIncialSetItem){
			if(kategorija != 0 && kategorija != 4 && kategorija != 8){
				listParticles[kategorija].particleSystem.Emit(30);
				if (kategorija == 1) {
					listParticles[0].particleSystem.Emit(30);
				}else if(kategorija == 3){
					listParticles[0].particleSystem.Emit(30);
					listParticles[2].particleSystem.Emit(30);
				}
			}
			if(kategorija == 3){
				ZoomGirlOut();
			}else{
				ZoomGirlIn(kategorija);
			}
		}

		// If the model asset is missing, the old model is restored and animations resume without
		// any change.
		GameObject obj = Resources.Load("FBX/"+tempItem.model) as GameObject;
		if(obj == null){
			listGameObject.Insert(kategorija, tempObj);
			Debug.Log("FBX/"+tempItem.model + " ne posoji u resursima");
			setAllSpeed(1);
			yield break;
		}
		GameObject temp = Instantiate (obj) as GameObject;
		temp.SetActive (false);
		temp.name = obj.name;
		// Layer "Water" is layer 4, which RaycastFunction's mask skips. Iterating a transform
		// visits only direct children, so deeper children keep their layer.
		temp.layer = LayerMask.NameToLayer ("Water");
		
		foreach(Transform child in temp.transform){
			child.gameObject.layer = LayerMask.NameToLayer ("Water");
		}
		
		Texture tempTex = Resources.Load("GenTextures/"+tempItem.texture) as Texture2D;
		if(kategorija == 4){
			// The last two characters of the model name pick the holder. A name ending in "09",
			// "10" or "11" goes under holderTorbicaRame and any other under holderTorbicaRuka.
			string numOfModel = temp.name.Substring(temp.name.Length - 2);
			Debug.Log ("numOfModel " + numOfModel);
			if(numOfModel == "09" || numOfModel == "10" || numOfModel == "11"){
				temp.transform.parent = holderTorbicaRame.transform;
			}else{
				temp.transform.parent = holderTorbicaRuka.transform;
			}
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localRotation = Quaternion.identity;
			temp.transform.localScale = new Vector3(0.38f,0.38f,0.38f);
			temp.renderer.material.mainTexture = tempTex;
			temp.renderer.material.mainTextureScale = new Vector2(tempItem.scaleTiling,tempItem.scaleTiling);
			// Colours come from the item data but keep the material's own alpha.
			Color colorCurrent = new Color(tempItem.color.r, tempItem.color.g, tempItem.color.b, temp.renderer.material.color.a);
			Color colorCurrentDecal = new Color(tempItem.colorDecal.r, tempItem.colorDecal.g, tempItem.colorDecal.b, temp.renderer.material.GetColor("_DecalColor").a);
			temp.renderer.material.color = colorCurrent;
			temp.renderer.material.SetColor("_DecalColor", colorCurrentDecal);
		}else{
			temp.transform.parent = doll.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			// The child to recolour is named like the model minus its first two characters, for
			// example "3_Abc" looks for "Abc". If that child is missing, the model must have
			// "Abc_L" and "Abc_R" children instead.
			string actualDeteIme = temp.name.Substring(2);
			Transform actualObjTrans = temp.transform.FindChild(actualDeteIme);
			GameObject actualObj;
			if(actualObjTrans != null){
				actualObj = actualObjTrans.gameObject;
				actualObj.renderer.material.mainTexture = tempTex;
				actualObj.renderer.material.mainTextureScale = new Vector2(tempItem.scaleTiling,tempItem.scaleTiling);
				Color colorCurrent = new Color(tempItem.color.r, tempItem.color.g, tempItem.color.b, actualObj.renderer.material.color.a);
				float alfaDecal = 1.0f;
				// Without a _DecalColor property the decal alpha defaults to 1.
				if(actualObj.renderer.material.HasProperty("_DecalColor")){
					Debug.Log(actualObj.name + "material = "+ actualObj.renderer.material);
					alfaDecal = actualObj.renderer.material.GetColor("_DecalColor").a;
				}
				Color colorCurrentDecal = new Color(tempItem.colorDecal.r, tempItem.colorDecal.g, tempItem.colorDecal.b, alfaDecal);
				actualObj.renderer.material.color = colorCurrent;
				actualObj.renderer.material.SetColor("_DecalColor", colorCurrentDecal);
			}else{
				string dvaDeteta = actualDeteIme + "_L";
				actualObjTrans = temp.transform.FindChild(dvaDeteta);
				actualObj = actualObjTrans.gameObject;
				actualObj.renderer.material.mainTexture = tempTex;
				actualObj.renderer.material.mainTextureScale = new Vector2(tempItem.scaleTiling,tempItem.scaleTiling);
				Color colorCurrent = new Color(tempItem.color.r, tempItem.color.g, tempItem.color.b, actualObj.renderer.material.color.a);
				// The right child reuses both colours taken from the left child, including the
				// left child's alpha values.
				Color colorCurrentDecal = new Color(tempItem.colorDecal.r, tempItem.colorDecal.g, tempItem.colorDecal.b, actualObj.renderer.material.GetColor("_DecalColor").a);
				actualObj.renderer.material.color = colorCurrent;
				actualObj.renderer.material.SetColor("_DecalColor", colorCurrentDecal);
				
				dvaDeteta = actualDeteIme + "_R";
				actualObjTrans = temp.transform.FindChild(dvaDeteta);
				actualObj = actualObjTrans.gameObject;
				actualObj.renderer.material.mainTexture = tempTex;
				actualObj.renderer.material.mainTextureScale = new Vector2(tempItem.scaleTiling,tempItem.scaleTiling);
				actualObj.renderer.material.color = colorCurrent;
				actualObj.renderer.material.SetColor("_DecalColor", colorCurrentDecal);
			}
			// Starts the new model at the doll's current animation time and rotation, so it
			// appears in step.
			temp.animation[clip.name].normalizedTime = doll.animation[clip.name].normalizedTime;
			doll.animation[clip.name].normalizedTime = temp.animation[clip.name].normalizedTime;
			temp.transform.rotation = doll.transform.rotation;
		}
		
		// The model stays inactive until the end of the frame, then appears while the old one is
		// destroyed.
		yield return new WaitForEndOfFrame();
		temp.SetActive (true);
		setAllSpeed(1);
		// The old model's hidden body parts are shown again before the new model hides its own, so
		// parts both cover end up hidden.
		if(tempObj.activeSelf){
			HidePartOfGirl.Enable(tempObj.name);
		}
		Destroy (tempObj);
		Resources.UnloadUnusedAssets ();
		listGameObject.Insert(kategorija, temp);
		// Clears the layers this item lists as incompatible.
		DeselectOthers(kategorija, temp, tempItem);
		HidePartOfGirl.Disable(temp.name);
	}
	


	/// <summary>
	/// Points the rotating camera at the stored target for the given layer index.
	/// </summary>
	private void ZoomGirlIn(int indexL){
		rotationScript.Target = Parser.getCameraVector(indexL);
	}

	private void ZoomGirlOut(){
		rotationScript.RestartToStartValue ();
	}





	/// <summary>
	/// Each entry in listTypeToDisabled carries a layer index after its "_", for example "x_3"
	/// clears layer 3. An active model there is deactivated and its body parts shown.
	/// </summary>
	private void DeselectOthers(int index, GameObject obj, struct_Item item){
		foreach(string anotherItem in item.listTypeToDisabled){
			string[] pomArray = anotherItem.Split(new[] { "_" }, StringSplitOptions.None);
			int indexOfLayer = int.Parse(pomArray[1]);
			GameObject tempObj = listGameObject[indexOfLayer];
			if(tempObj.activeSelf){
				Debug.Log("indexOfLayer: " + indexOfLayer + "  HidePartOfGirl.Enable( "+tempObj.name +" )  ");
				HidePartOfGirl.Enable(tempObj.name);
				tempObj.SetActive(false);
				// Outside replay, clearing layer 3 also records "null" for it and re-activates
				// whichever of layers 1 and 2 the new item does not occupy, if that model is
				// inactive.
				if(indexOfLayer == 3 && !isIncialSetItem){
					Parser.AddListItem("null",0,indexOfLayer);
					if(item.layerIndex == 1){
						tempObj = listGameObject[2];
						if(!tempObj.activeSelf){
							HidePartOfGirl.Disable(tempObj.name);
							tempObj.SetActive(true);
						}
					}else if(item.layerIndex == 2){
						tempObj = listGameObject[1];
						if(!tempObj.activeSelf){
							HidePartOfGirl.Disable(tempObj.name);
							tempObj.SetActive(true);
						}
					}
				}
			}else{
				Debug.Log ("TEST vec je neaktivan");
			}
		}
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so DetachChildren empties the holder
	/// immediately; childCount is 0 right away.
	/// </summary>
	private void IsprazniHolder(GameObject holder){
		if (holder.transform.childCount > 0) {
			foreach (Transform t in holder.transform) {
				Destroy (t.gameObject);
			}
			holder.transform.DetachChildren ();
		}
	}

	/// <summary>
	/// Plays the frame and share icons backward, waits for them, then frees the screenshot texture
	/// created by ScreenshotEncode and restores everything the capture hid.
	/// </summary>
	IEnumerator CloseOkvirSlike(){
		okvirSlika.animation["Fotka dolazi"].normalizedTime = 0.9999F;
		okvirSlika.animation["Fotka dolazi"].speed = -1.0F;
		okvirSlika.animation.Play("Fotka dolazi");
		shareIkone.animation["Share ikone dolaze"].normalizedTime = 0.9999F;
		shareIkone.animation["Share ikone dolaze"].speed = -1.0F;
		shareIkone.animation.Play("Share ikone dolaze");
		
		yield return new WaitForSeconds(1.0f);
		Destroy(okvirSlika.transform.GetChild(0).renderer.material.mainTexture);
		screenShotChild.transform.parent.gameObject.SetActive(true);
		if(freeCoins != null){
			freeCoins.SetActive(true);
		}
		slikaj.SetActive(true);
		if(switchCamera != null){
			switchCamera.SetActive(true);
		}
		// Re-parents the camera preview holder only in the same case in which the capture detached
		// it.
		if(holderPhoneCamera.transform.localScale.x > 0.2f){
			holderPhoneCamera.transform.parent = screenShotChild.transform.parent;
		}
		holderTutorialGesture.SetActive(true);
		SetActiveAdMobBaner(true);
	}

	/// <summary>
	/// Shows or hides the banner through the CMS singleton, using the "Banner" placement.
	/// </summary>
	public void SetActiveAdMobBaner(bool flag){
		if(flag){
			ZenvirixCMS.Instance.ShowBanner("Banner");
		}else{
			ZenvirixCMS.Instance.HideBanner();
		}
	}

	//SCREENSHOT METODE
	IEnumerator ScreenshotEncode() {
		// These lookups must run while the objects are active; the references are kept in fields
		// so CloseOkvirSlike can reactivate them.
		Debug.Log("Usao u snimanje slike: start from = "+getPixelStartOfObject("DevojkaHolder") + " with width = "+getPixelWidthOfObject("DevojkaHolder") );
		//unavisljivanje objekata koji ulaze u slicicu
		screenShotChild = GameObject.Find("ScreenShotPlay");
		freeCoins = GameObject.Find("Free coins holder");
		slikaj = GameObject.Find("Interfejs splash ekran_3");
		switchCamera = GameObject.Find("Interfejs splash ekran_6");
		holderPhoneCamera = phoneCamera.transform.parent.gameObject;
		holderTutorialGesture = GameObject.Find("HolderTutorialGesture");

		screenShotChild.transform.parent.gameObject.SetActive(false);
		if(freeCoins != null){
			freeCoins.SetActive(false);
		}
		slikaj.SetActive(false);
		if(switchCamera != null){
			switchCamera.SetActive(false);
		}
		Debug.Log("holderPhoneCamera.transform.localScale.x = "+holderPhoneCamera.transform.localScale.x);
		// An enlarged preview is unparented, so deactivating the screenshot button group does not
		// hide it.
		if(holderPhoneCamera.transform.localScale.x > 0.2f){
			holderPhoneCamera.transform.parent = null;
		}
		holderTutorialGesture.SetActive(false);
		SetActiveAdMobBaner(false);
		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// Waits until the flash overlay is gone, so it is not captured.
		while(GameObject.Find ("Blic").GetComponent<Blic> ().isBlicActive()){
			yield return new WaitForEndOfFrame();
		}

		//Create a square texture as wide as the screen is high, in RGB24 format
		int widthOfPicture =  Screen.height;

		Texture2D texture = new Texture2D(widthOfPicture, Screen.height , TextureFormat.RGB24 , false);

		Vector3 vecWhereIsGirl = rotationScript.go_doll.transform.GetChild(0).position;//devojcina glava
		vecWhereIsGirl.x += 0.15f;
		// Centres the crop on the doll's first child shifted 0.15 to the right, then keeps it on
		// screen. Example on a 1280x720 screen with the doll at x 1100: 1100 - 360 = 740, and
		// since 740 + 720 = 1460 exceeds 1280, x becomes 560.
		int xOfPicture = (int)Camera.main.WorldToScreenPoint(vecWhereIsGirl).x - widthOfPicture/2;
		// Is out of bounds
		if (xOfPicture < 0) {//left out
			xOfPicture = 0;
		} else if (xOfPicture + widthOfPicture > Screen.width) {//right out
			xOfPicture -= xOfPicture + widthOfPicture - Screen.width;
		}
		
		// ReadPixels reads the rendered screen, which is why the capture waits for the end of the
		// frame first.
		texture.ReadPixels(new Rect(xOfPicture, 0, widthOfPicture, Screen.height), 0, 0);
		texture.Apply();
		
		yield return 0;
		if (!Directory.Exists(dataPathScreenshoot))
			Directory.CreateDirectory (dataPathScreenshoot);
		//Encode texture into PNG
		byte[] bytes = texture.EncodeToPNG();
		Destroy(texture);
		
		// Advances from the current number to the first unused file name; if Screenshot0 and
		// Screenshot1 exist, it writes Screenshot2.
		bool exists = true;
		while (exists) {
			if(File.Exists(dataPathScreenshoot + "/Screenshot" + countScreenshot.ToString() + ".png")){
				countScreenshot++;
			}else{exists = false;}
		}
		File.WriteAllBytes(dataPathScreenshoot + "/Screenshot" + countScreenshot.ToString() + ".png", bytes);
		
		yield return new WaitForSeconds(1.0f);
		
		// The captured texture was destroyed after encoding, so the preview is rebuilt from the
		// PNG bytes. CloseOkvirSlike destroys this one.
		Texture2D textureTemp = new Texture2D(widthOfPicture, Screen.height , TextureFormat.RGB24 , false);
		textureTemp.LoadImage(bytes);
		
		
		okvirSlika.SetActive(true);
		okvirSlika.transform.GetChild(0).renderer.material.mainTexture = textureTemp;
		okvirSlika.animation["Fotka dolazi"].normalizedTime = 0F;
		okvirSlika.animation["Fotka dolazi"].speed = 1.0F;
		okvirSlika.animation.Play("Fotka dolazi");
		
		// Share icons appear 0.3 seconds after the frame starts sliding in.
		yield return new WaitForSeconds(0.3f);
		shareIkone.SetActive(true);
		shareIkone.animation["Share ikone dolaze"].normalizedTime = 0F;
		shareIkone.animation["Share ikone dolaze"].speed = 1.0F;
		shareIkone.animation.Play("Share ikone dolaze");
		Debug.Log("Zavrsio snimanje slike");
	}
	
	
	/// <summary>
	/// Sends the path of the last written screenshot and a localized message to the activity's save
	/// method. The path matches ScreenshotEncode's because both use the persistent data path and
	/// countScreenshot.
	/// </summary>
	void SaveToGallery() {//prosledimo putanju dosta je
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
				jo.Call ("SaveToSD", Application.persistentDataPath + "/Screenshot" + countScreenshot + ".png",LanguageManager.imageSaved);
			}
		}
		Parser.ShowAd("Save");
	}

	/// <summary>
	/// Swaps the share icons for the text box and re-wraps the current text.
	/// </summary>
	private void ShowPostText(){
		postText.SetActive (true);
		shareIkone.SetActive (false);
		PostaviText ();
	}
	/// <summary>
	/// hideInput hides the native text field above the keyboard where supported. Update then polls
	/// the keyboard for changes and completion.
	/// </summary>
	private void ShowTastature(){
		TouchScreenKeyboard.hideInput = true;
		keyBoard = TouchScreenKeyboard.Open(keyboardText,TouchScreenKeyboardType.ASCIICapable,false,false,false,false,"Enter post");
	}

	/// <summary>
	/// The placeholder "Input text:" is sent as empty text, and Instagram always gets its own
	/// localized text. The Facebook choice goes through the manager component; any other name is
	/// called on the Android activity with the screenshot path and the text.
	/// </summary>
	public void ShareTo(string function){
		string shareText = keyboardText;
		if(shareText == "Input text:"){
			shareText = string.Empty;
		}
		if(function == "ShareToInstagram"){
			shareText = LanguageManager.shareTextInstagram;
		}
		Debug.Log("shareText = " + shareText);

		if(function == "ShareToFacebook"){
			GameObject.Find ("FacebookManager").GetComponent<FacebookManager> ().SharePost (shareText);
		}else{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call (function, Application.persistentDataPath + "/Screenshot" + countScreenshot + ".png",shareText);
				}
			}
		}
		// Every share except Twitter is followed by the "Save" ad.
		if(function != "ShareToTwitter"){
			Parser.ShowAd("Save");
		}
	}

	/// <summary>
	/// Treats the collider's world height (bounds.size.y) as its width and projects both ends of
	/// that span onto screen x. The ends are swapped if the projection reverses them, so the result
	/// is never negative. It returns 0 when the object is missing.
	/// </summary>
	private int getPixelWidthOfObject(string name){
		GameObject tempObj = GameObject.Find (name);
		if (tempObj != null) {
			float realWidth = tempObj.collider.bounds.size.y;
			Debug.Log("Real width: "+realWidth + " real position: " + tempObj.transform.TransformPoint(tempObj.transform.position).x);
			int startScreen = (int)Camera.main.WorldToScreenPoint(new Vector3(tempObj.transform.position.x - realWidth/2,tempObj.transform.position.y,tempObj.transform.position.z)).x;
			int endScreen = (int)Camera.main.WorldToScreenPoint(new Vector3(tempObj.transform.position.x + realWidth/2,tempObj.transform.position.y,tempObj.transform.position.z)).x;
			Debug.Log ("startScreen = " + startScreen + " endScreen = " + endScreen);
			if(endScreen < startScreen){//menjamo vrednost
				int pomInt = endScreen;
				endScreen = startScreen;
				startScreen = pomInt;
			}
			return endScreen - startScreen;
		} else {
			Debug.Log("Object - " + name + " - not found!");
			return 0;
		}
	}
	
	/// <summary>
	/// Uses the same projection as getPixelWidthOfObject and returns the smaller screen x of the
	/// two ends, or 0 when the object is missing.
	/// </summary>
	private int getPixelStartOfObject(string name){
		GameObject tempObj = GameObject.Find (name);
		if (tempObj != null) {
			float realWidth = tempObj.collider.bounds.size.y;
			int startScreen = (int)Camera.main.WorldToScreenPoint(new Vector3(tempObj.transform.position.x - realWidth/2,tempObj.transform.position.y,tempObj.transform.position.z)).x;
			int endScreen = (int)Camera.main.WorldToScreenPoint(new Vector3(tempObj.transform.position.x + realWidth/2,tempObj.transform.position.y,tempObj.transform.position.z)).x;
			if(endScreen < startScreen){
				return endScreen;
			}else{
				return startScreen;
			}
		} else {
			Debug.Log("Object - " + name + " - not found!");
			return 0;
		}
	}
	
	
	/// <summary>
	/// Shows the "Reward" ad placement.
	/// </summary>
	public void PlayVideoV4VC() {
		Parser.ShowAd("Reward");
	}

}
