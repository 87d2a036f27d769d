// Stands in for the Tapjoy plugin's offer wall (TapjoyPlugin.ShowOffers), an ad service that pays nothing here.
using UnityEngine;

public class TapjoyPlugin
{
	public static void ShowOffers()
	{
		Debug.Log("Tapjoy: offer wall opened");
	}
}
