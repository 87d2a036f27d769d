/*
 * Schedules Android local notifications and reacts in-game when their times pass, storing
 * timestamps in PlayerPrefs so the checks survive restarts. Three timers run side by side: a
 * "novaDreska" chain that steps through the dani schedule, a 24-hour daily-rewards cycle, and a
 * weekend sale that sets Parser.onSalePercent. Start seeds the keys on first launch or checks the
 * stored ones, and resuming from pause checks again after a one-second delay. If a timer is still
 * pending, a coroutine waits out the remaining seconds and calls the check again. If it has
 * passed, the check advances the stored state, reschedules the notification, then waits for
 * Parser.isInterfaceBusy to clear before it takes that flag and updates the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Notifikacije : MonoBehaviour {

	/// <summary>
	/// Built on first use by getId and getText; both map the same notification keys.
	/// </summary>
	private Dictionary<string, int> dicNotifikacijeID;
	private Dictionary<string, string> dicNotifikacijeText;

	/// <summary>
	/// Delay in days before each step of the novaDreska chain, indexed by the stored
	/// dayNotification value. The 15 entries allow 15 advances, after which CheckLocalNotification
	/// returns early.
	/// </summary>
	int[] dani =  { 2,2,2,2,2,2,2,2,2,2,2,2,2,2,2};
	/// <summary>
	/// Seconds in a day, used to turn day counts into seconds; for example dani[0] = 2 gives
	/// 172800.
	/// </summary>
	int durationMultiPlicator =  86400;
	
	void Awake(){
		// Keeps this object, and so its coroutines and pause callback, alive across scene loads.
		DontDestroyOnLoad(this.transform.gameObject);
	}

	void Start () {

		// The presence of LastStartTime shows that the first-launch branch has already run.
		if(PlayerPrefs.HasKey("LastStartTime")){
			CheckLocalNotification();
		}else{
			PlayerPrefs.SetString("LastStartTime", DateTime.Now.ToString() );
			PlayerPrefs.SetInt("dayNotification",0);
			PlayerPrefs.Save();
			
			SendNotification("novaDreska",dani[0] * durationMultiPlicator);
		}

		if(PlayerPrefs.HasKey("LastDailyRewards")){
			ChecklNotificationDailyRewards();
		}else{
			PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.ToString() );
			PlayerPrefs.Save();
			
			SendNotification("dailyRewards", 1 * durationMultiPlicator);
		}
		
		// Runs on every start, whichever branches above were taken.
		CheckOnSale();

	}
	void Update () {
	
	}

	void CheckOnSale(){
		// Saturday and Sunday give 30, which Parser.buyItem subtracts from prices; any other day
		// resets it to 0.
		if(DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
		{
			Parser.onSalePercent = 30;
		}else if(DateTime.Now.DayOfWeek == DayOfWeek.Sunday){
			Parser.onSalePercent = 30;
		}else{
			Parser.onSalePercent = 0;
		}
		
		// Next never returns today, so on a Saturday it gives the following Saturday. The two
		// lines after it strip hours and minutes but keep the seconds.
		DateTime nextOnSale = Next(DayOfWeek.Saturday);
		nextOnSale = nextOnSale.AddHours(- nextOnSale.Hour);
		nextOnSale = nextOnSale.AddMinutes(- nextOnSale.Minute);
		Debug.Log("nextOnSale :" + nextOnSale);
		
		bool setNewNotificatio = false;
		if(PlayerPrefs.HasKey("LastNextTimeOnSale")){
			DateTime oldNextOnSale = DateTime.Parse( PlayerPrefs.GetString("LastNextTimeOnSale") );
			oldNextOnSale = oldNextOnSale.AddHours(1);
			Debug.Log("nextOnSaleOld :" + oldNextOnSale);
			// A stored date within one hour of the newly computed one counts as already scheduled,
			// so repeated starts in the same week do not reschedule.
			if(oldNextOnSale < nextOnSale){
				setNewNotificatio = true;
			}
		}else{
			setNewNotificatio = true;
		}
		if(setNewNotificatio){
			// Example: now is Wednesday 15:00:20, so Next gives Saturday 15:00:20, trimmed to
			// Saturday 00:00:20, which is 3 days 9 hours or 291600 seconds away.
			TimeSpan days = nextOnSale - DateTime.Now;
			int secDuration = (int)days.TotalSeconds;
			
			PlayerPrefs.SetString("LastNextTimeOnSale", nextOnSale.ToString() );
			PlayerPrefs.Save();
			SendNotification("nextOnSale",secDuration);
		}
	}

	// ###### ON PAUSE #######

	void OnApplicationPause(   bool     pauseStatus  ) {
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Usao sam u pause application");
		// A pauseStatus of false means the app has resumed.
		if(!pauseStatus){
			if(PlayerPrefs.HasKey("LastStartTime")){
				StartCoroutine(WaitToAllLoad());
			}
			CheckOnSale();

		}
	}

	IEnumerator WaitToAllLoad(){

		yield return new WaitForSeconds(1);
		ChecklNotificationDailyRewards();
		CheckLocalNotification();
	}

	void CheckLocalNotification()
	{
		int secDuration = 1;
		int dan = PlayerPrefs.GetInt("dayNotification");
		// Every step of the schedule has been used up.
		if(dan >= dani.Length){
			return;
		}
		
		DateTime notifFireDate = DateTime.Parse( PlayerPrefs.GetString("LastStartTime") );
		notifFireDate = notifFireDate.AddSeconds(dani[dan] * durationMultiPlicator);
		
		// When the step has passed, the counter advances and the clock restarts from now.
		// Parser.LoadCurrentCategories then unlocks items whose dayNotification equals the new
		// value.
		if(DateTime.Now > notifFireDate){
			Debug.Log("Notifikacija Stigla ti je nova dreska!");
			dan++;
			PlayerPrefs.SetInt("dayNotification",dan);
			PlayerPrefs.Save();
			
			// After the last step no further notification is scheduled, but the unlock below still
			// runs.
			if(dan < dani.Length){
				PlayerPrefs.SetString("LastStartTime", DateTime.Now.ToString() );
				SendNotification("novaDreska",dani[dan] * durationMultiPlicator);
				Debug.Log("?????????????????????????????????????? Postavljamo Novu notifikaciju: " + dan);
			}
			
			Parser.LoadCurrentCategories();
			StartCoroutine(WaitInterfaceNewDreske());
			PlayerPrefs.Save();
		}else{
			TimeSpan days = notifFireDate - DateTime.Now;
			secDuration = (int)days.TotalSeconds;

			// Started and stopped by name, since StopCoroutine(string) only stops coroutines
			// started by name, so only one wait runs. The extra second makes the recheck land
			// after the fire time.
			StopCoroutine ("ReciveNotification");
			StartCoroutine ("ReciveNotification",secDuration + 1 );
		}
	}

	IEnumerator WaitInterfaceNewDreske(){
		
		// Waits until no other popup holds the flag, then claims it; this coroutine never clears
		// it.
		while(Parser.isInterfaceBusy){
			yield return null;yield return null;
		}
		Parser.isInterfaceBusy = true;
		GameObject.Find("Main Camera").GetComponent<MainClass>().ResetCategory();
	}
	
	IEnumerator ReciveNotification(int secDuration){
		yield return new WaitForSeconds( secDuration );
		CheckLocalNotification();
	}

	void ChecklNotificationDailyRewards(){
		
		int secDuration = 1;
		
		DateTime timeDaily = DateTime.Parse( PlayerPrefs.GetString("LastDailyRewards") );
		DateTime dailyRewards = timeDaily.AddSeconds(1 * durationMultiPlicator);
		
		if(DateTime.Now > dailyRewards){
			Debug.Log("Notifikacija daily rewards!");

			PlayerPrefs.SetString("LastDailyRewards", DateTime.Now.ToString() );
			PlayerPrefs.Save();
			SendNotification("dailyRewards",1 * durationMultiPlicator);
			
			// Passes the expired fire time (stored time plus 24 hours), not the current time.
			StartCoroutine("WaitInterfaceDailyRewards",dailyRewards);
			
		}else{
			TimeSpan days = dailyRewards - DateTime.Now;
			secDuration = (int)days.TotalSeconds;
			
			StopCoroutine ("ReciveNotificationDailyRewards");
			StartCoroutine ("ReciveNotificationDailyRewards",secDuration + 1 );
		}
	}
	
	IEnumerator WaitInterfaceDailyRewards(DateTime notifFireDate){
		while(Parser.isInterfaceBusy){
			yield return null;yield return null;
		}

		Parser.isInterfaceBusy = true;
		GameObject.Find("Claim money_2").GetComponent<DailyRewards>().ShowDailyRewards(notifFireDate);
	}
	IEnumerator ReciveNotificationDailyRewards(int secDuration){
		yield return new WaitForSeconds( secDuration );
		ChecklNotificationDailyRewards();
	}

	/// <summary>
	/// Calls the current Android activity's SendNotification with the text, the delay in seconds
	/// and the id. Any exception is caught and only logged.
	/// </summary>
	void SendNotification(string text , int secDuration) {
		Debug.Log("SendNotification " + text + " : " + DateTime.Now.AddSeconds(secDuration).ToString() );
		try{
			// The id is looked up first, because the next line replaces text with the display
			// string.
			int id = getId(text);
			text = getText(text);

			using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					unityActivity.Call("SendNotification",text,secDuration,id);
				}
			}
		}catch{
			Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration +" s");
		}

	}

	/// <summary>
	/// Each known key always gets the same id, so rescheduling a key reuses its id; unknown keys
	/// share a single fallback id.
	/// </summary>
	int getId(string text){
		if(dicNotifikacijeID == null){
			dicNotifikacijeID = new Dictionary<string, int>();
			dicNotifikacijeID.Add("backGame",1112330);
			dicNotifikacijeID.Add("novaDreska",1112331);
			dicNotifikacijeID.Add("nextOnSale",1112332);
			dicNotifikacijeID.Add("dailyRewards",1112333);
		}

		if(dicNotifikacijeID.ContainsKey(text)){
			return dicNotifikacijeID[text];
		}

		return 1112334;
	}
	
	/// <summary>
	/// Rebuilt on every call, so it reads the LanguageManager values of that moment. Unknown keys
	/// get the backGame text.
	/// </summary>
	string getText(string text){
		if(dicNotifikacijeText == null){
			dicNotifikacijeText = new Dictionary<string, string>();
		}
		else{
			dicNotifikacijeText.Clear();
		}
		dicNotifikacijeText.Add("backGame","VRATI SE U IGRICU!");
		dicNotifikacijeText.Add("novaDreska",LanguageManager.newItemRecived);
		dicNotifikacijeText.Add("nextOnSale",LanguageManager.allItemsSake);
		dicNotifikacijeText.Add("dailyRewards",LanguageManager.dailyRewards);
		
		if(dicNotifikacijeText.ContainsKey(text)){
			return dicNotifikacijeText[text];
		}
		return dicNotifikacijeText["backGame"];
	}



	/// <summary>
	/// Example: on Thursday (4), target Saturday (6) gives +2 days; on Saturday, 6 &lt;= 6 makes
	/// the target 13, so +7 days.
	/// </summary>
	DateTime Next(DayOfWeek dayOfWeek)
	{
		int start = (int)DateTime.Now.DayOfWeek;
		int target = (int)dayOfWeek;
		if (target <= start)
			target += 7;
		return DateTime.Now.AddDays(target - start);
	}
}
