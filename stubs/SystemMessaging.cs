// Stands in for the SystemMessaging native plugin: the device's internet check and its native message box. The stand-in phone is always online.
using UnityEngine;

public static class SystemMessaging
{
	public static bool CheckForInternetConnection()
	{
		return true;
	}

	public static class Show
	{
		public static void RegularMessage(string text)
		{
			Debug.Log("Message: " + text);
		}
	}
}
