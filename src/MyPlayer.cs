using UnityEngine;

public static class MyPlayer  {

	// First start application
	public static int isFirstStart = 0;

	// Player money
	public static int myMoney = 0;

	public static bool isInPhotoMode = false;

	#region private metods
	/// <summary>
	/// Sets my money.
	/// </summary>
	static void  SetMyMoney  () {
		PlayerPrefs.SetInt("myMoney", myMoney);
		PlayerPrefs.Save();

		(GameObject.Find("Money").GetComponent("TextMesh") as TextMesh).text = myMoney.ToString();
	}
	#endregion
	#region public metods
	/// <summary>
	/// Sets the player.
	/// </summary>
	public static void SetPlayer(){
		isFirstStart = PlayerPrefs.GetInt("isFirstStart");
		if(isFirstStart == 0){
			myMoney = 1000;

			PlayerPrefs.SetInt("isFirstStart",1);
			PlayerPrefs.Save();
		}
		else{
			myMoney = PlayerPrefs.GetInt("myMoney");
		}

		SetMyMoney();
	}
	/// <summary>
	/// Adds the money.
	/// </summary>
	/// <param name="pare">Pare.</param>
	public static void AddMoney(int pare){

		myMoney += pare;

		SetMyMoney();
	}
	/// <summary>
	/// Spents the money.
	/// </summary>
	/// <param name="pare">Pare.</param>
	public static void SpentMoney(int pare){

		myMoney -=  pare;

		SetMyMoney();
	}
	/// <summary>
	/// Determines whether this instance is enough money the specified pare.
	/// </summary>
	/// <returns><c>true</c> if this instance is enough money the specified pare; otherwise, <c>false</c>.</returns>
	/// <param name="pare">Pare.</param>
	public static bool isEnoughMoney(int pare){

		if(myMoney - pare < 0){
			return false;
		}
		return true;

	}
	#endregion

}
