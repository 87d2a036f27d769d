// Stands in for the SystemMessaging native plugin: the device's internet check and its native message box.
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

public static class SystemMessaging
{
	public static bool CheckForInternetConnection()
	{
		return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
	}

	public static class Show
	{
		public static void RegularMessage(string text)
		{
			Debug.Log("Message: " + text);
		}
	}
}
