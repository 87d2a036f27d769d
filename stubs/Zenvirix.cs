// Stands in for the Zenvirix CMS ad and cross-promotion service (ZenvirixCMS.Instance: actions, the rewarded video, the banner).
using UnityEngine;

public class ZenvirixCMS
{
	public static readonly ZenvirixCMS Instance = new ZenvirixCMS();

	public void StartCMSAction(string action)
	{
		Debug.Log("Zenvirix: action " + action);
		if (action == "Reward")
		{
			Debug.Log("Zenvirix: rewarded video played");
			GameObject.Find("GetJarReciverManager").SendMessage("ReciveZenvirixFreeCoins", "1");
		}
	}

	public void ShowBanner(string name)
	{
		Debug.Log("Zenvirix: banner " + name + " shown");
	}

	public void HideBanner()
	{
		Debug.Log("Zenvirix: banner hidden");
	}
}
