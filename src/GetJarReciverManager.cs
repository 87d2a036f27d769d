/*
 * Receives coin amounts as strings and adds them to the player's money, then plays the "Plusici"
 * particle effect and a sound. The ReciveZenvirixFreeCoins variant also multiplies the amount by
 * 300 and afterwards asks the current Android activity to run ResetZenvirixFreeCoins.
 */
using UnityEngine;

public class GetJarReciverManager : MonoBehaviour
{
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public void ReciveZenvirixFreeCoins(string messageJar)
	{
		Debug.Log("********************************** Zenvirix - "+messageJar+"********************************** ");
		// The message is parsed as an integer and scaled, so "2" adds 600; a non-numeric message
		// throws here before anything else runs.
		MyPlayer.AddMoney(int.Parse(messageJar) * 300);
		GameObject.Find("Plusici").particleSystem.Play();
		SoundManager.PlayPoeni();
		try
		{
			Debug.Log("+++++++++++++++++++++++++++++++ Saljem notifikaciju: RESET COIN");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("ResetZenvirixFreeCoins");
				}
			}
		}
		catch
		{
			Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju:  RESET COIN");
		}
	}
	
	public void ReciveJar(string messageJar)
	{
		Debug.Log("********************************** Original - "+messageJar+"********************************** ");
		MyPlayer.AddMoney(int.Parse(messageJar));
		GameObject.Find("Plusici").particleSystem.Play();
		SoundManager.PlayPoeni();
	}
}
