/*
 * Runs a five-step daily coin reward and keeps the step in PlayerPrefs under DailyRewadsLevel.
 * ShowDailyRewards picks the step, then moves and labels the coin marker. It saves the next step
 * and plays the panel animation forward. GetDailyRewards then pays the amount for the step just
 * shown and plays the same animation backward.
 */
using UnityEngine;
using System;

public class DailyRewards : MonoBehaviour {

	/// <summary>
	/// Parallel arrays indexed by step 0 to 4: the coin amount and the marker's local x position.
	/// </summary>
	int[] arrWinCoins = {30, 60, 90, 120, 150};	
	float[] arrPosition = {-0.4918685f, -0.2589254f, -0.02598333f, 0.2131119f, 0.4602766f};

	/// <summary>
	/// One day in seconds; it is used to check whether the streak has lapsed.
	/// </summary>
	int durationMultiPlicator = 86400;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public void ShowDailyRewards(DateTime notyfDate)
	{
		Debug.Log("??????????????????????????????????????  ShowDailyRewards");

		int arrayPossition = 0;


		if(PlayerPrefs.HasKey("DailyRewadsLevel"))
		{
			arrayPossition = PlayerPrefs.GetInt("DailyRewadsLevel");
		}

		// A stored 5 means the last step was already shown, so the step wraps to 0. Otherwise the
		// streak falls back to 0 once more than a day has passed since notyfDate.
		if(arrayPossition != 0)
		{
			//ovde proveri za dan
			if(arrayPossition == 5)
			{
				arrayPossition = 0;
			}
			else
			{	//ovde proveri za dan
				// Example: stored 2 with notyfDate 10 hours ago keeps index 2. The marker shows 90
				// coins, and 3 is saved.
				if(notyfDate.AddSeconds(1 * durationMultiPlicator) >= DateTime.Now)//nije proslo 24 sata
				{
					//do kraja
				}
				else
				{
					arrayPossition = 0;
				}
			}
		}

		GameObject claimMoneyCoins = GameObject.Find("Claim money_0");
		claimMoneyCoins.transform.localPosition = new Vector3(arrPosition[arrayPossition], claimMoneyCoins.transform.localPosition.y,claimMoneyCoins.transform.localPosition.z);
		claimMoneyCoins.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = arrWinCoins[arrayPossition].ToString();
		arrayPossition++;
		PlayerPrefs.SetInt("DailyRewadsLevel", arrayPossition);
		PlayerPrefs.Save();



		SoundManager.PlayPopout();


		this.gameObject.animation["Colect coins sialzi"].normalizedTime = 0;
		this.gameObject.animation["Colect coins sialzi"].speed = 1;
		this.gameObject.animation.Play("Colect coins sialzi");
		GameObject.Find("Claim money_1").collider.enabled = true;

	}

	public void GetDailyRewards()
	{
		int getArrayPossition = PlayerPrefs.GetInt("DailyRewadsLevel");
		// The stored value is one past the shown step, so ShowDailyRewards must have run first.
		// After it saved 3, this adds arrWinCoins[2], which is 90.
		MyPlayer.AddMoney(arrWinCoins[getArrayPossition-1]);
		SoundManager.PlayPoeni();
		
		// Starting at the end with speed -1 plays the show animation in reverse.
		this.gameObject.animation["Colect coins sialzi"].normalizedTime = 0.9999f;
		this.gameObject.animation["Colect coins sialzi"].speed = -1;
		this.gameObject.animation.Play("Colect coins sialzi");


		GameObject.Find("Claim money_1").collider.enabled = false;		
		GameObject.Find("coins collected").particleSystem.Emit(30);
		Parser.isInterfaceBusy = false;

	}





}
