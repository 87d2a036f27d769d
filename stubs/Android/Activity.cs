// Stands in for the game's Android activity: gallery, share sheet, local notifications, the GetJar coin purchase (never paid) and the Zenvirix reward reset.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AndroidSide
{
	public class Activity
	{
		public static readonly Dictionary<int, (string text, DateTime fires)> notifications = new Dictionary<int, (string text, DateTime fires)>();

		public void SaveToSD(string path, string message)
		{
			string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
			Directory.CreateDirectory(gallery);
			File.Copy(path, Path.Combine(gallery, Path.GetFileName(path)), true);
			Debug.Log("Toast: " + message);
		}

		public void ShareToTwitter(string path, string text)
		{
			Share("Twitter", path, text);
		}

		public void ShareToInstagram(string path, string text)
		{
			Share("Instagram", path, text);
		}

		void Share(string app, string path, string text)
		{
			Debug.Log("Share to " + app + ": " + path + " (" + new FileInfo(path).Length + " bytes) \"" + text + "\"");
		}

		public void SendNotification(string text, int seconds, int id)
		{
			notifications[id] = (text, DateTime.Now.AddSeconds(seconds));
			Debug.Log("Notification " + id + " fires at " + notifications[id].fires + ": " + text);
		}

		public virtual void GetJar()
		{
			Debug.Log("GetJar: coin purchase opened, not paid, no coins credited");
		}

		public void ResetZenvirixFreeCoins()
		{
			Debug.Log("Zenvirix: free coins reward consumed");
		}
	}
}
