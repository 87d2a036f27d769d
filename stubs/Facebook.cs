// Stands in for the Facebook SDK for Unity (FB, FBResult, Facebook.HttpMethod, Facebook.MiniJSON.Json) as FacebookManager calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	static List<string> granted = new List<string>();

	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInit, Action<bool> onHideUnity)
	{
		onInit();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		granted = granted.Union(scope.Split(',')).ToList();
		Debug.Log("Facebook: logged in, granted " + string.Join(",", granted));
		callback(new FBResult("{}", null));
	}

	public static void API(string path, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm form)
	{
		if (path == "/me/permissions" && method == Facebook.HttpMethod.GET)
		{
			callback(new FBResult(JsonSerializer.Serialize(new { data = granted.Select(p => new { permission = p, status = "granted" }) }), null));
		}
		else if (path == "me/photos" && method == Facebook.HttpMethod.POST)
		{
			string id = DateTime.Now.Ticks.ToString();
			string file = Path.Combine(Application.persistentDataPath, "facebook", id);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file + ".png", form.binaryData["photo"]);
			File.WriteAllText(file + ".txt", form.fields["message"]);
			Debug.Log("Facebook: photo posted to " + file + ".png with message: " + form.fields["message"]);
			callback(new FBResult("{\"id\":\"" + id + "\"}", null));
		}
		else
		{
			callback(new FBResult(null, "Unsupported request: " + method + " " + path));
		}
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return Read(document.RootElement);
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
