// Stand-in for the Unity engine's device side: input, storage, files, textures, camera feed, keyboard, sound, log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum DeviceOrientation { LandscapeLeft, LandscapeRight }
	public enum RuntimePlatform { Android }
	public enum TextureFormat { RGB24 }
	public enum TouchScreenKeyboardType { ASCIICapable }

	// Fed by the host: a press, moves and a release of the one finger, and the back key.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		static bool held, down, up, escape;

		/// <summary>
		/// The button argument is ignored here, so every button reports the one finger, whereas
		/// Unity keeps separate states for buttons 0, 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetKeyUp(KeyCode key) { return escape && key == KeyCode.Escape; }

		public static void Press(Vector3 p) { mousePosition = p; held = down = true; }
		public static void Move(Vector3 p) { mousePosition = p; }
		public static void Release(Vector3 p) { mousePosition = p; held = false; up = true; }
		public static void Back() { escape = true; }
		internal static void EndFrame() { down = up = escape = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed 2048 here, whereas Unity reports the device's memory in megabytes.
		/// </summary>
		public static int systemMemorySize = 2048;
	}

	public static class Application
	{
		public static string persistentDataPath = "save";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		// The project's folder: the one beside src/ that holds StreamingAssets/ and Resources/.
		public static string projectPath = Up(AppContext.BaseDirectory);
		public static string streamingAssetsPath { get { return Path.Combine(projectPath, "StreamingAssets"); } }
		/// <summary>
		/// Only logs here, whereas Unity opens the address in the browser or a matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		static string Up(string dir)
		{
			while (dir != null && !Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
			return dir ?? ".";
		}
	}

	// Kept in prefs.txt in the save folder, one entry a line: "int key = value" or "string key = value".
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
						{
							int space = line.IndexOf(' '), eq = line.IndexOf(" = ");
							if (space < 0 || eq < 0) continue;
							string key = line.Substring(space + 1, eq - space - 1), value = line.Substring(eq + 3);
							prefs[key] = line.StartsWith("int ") ? (object)int.Parse(value) : value;
						}
				}
				return prefs;
			}
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static int GetInt(string key, int value = 0) { object o; return Prefs.TryGetValue(key, out o) && o is int ? (int)o : value; }
		public static string GetString(string key, string value = "") { object o; return Prefs.TryGetValue(key, out o) && o is string ? (string)o : value; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Prefs.Select(p => (p.Value is int ? "int " : "string ") + p.Key + " = " + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}

	// Loads from Resources/ beside src/: .xml and .txt as TextAsset, .png as Texture2D, .model (a blank placeholder model) as a prefab.
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string file = Path.Combine(Application.projectPath, "Resources", path);
			string dir = Path.GetDirectoryName(file);
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
			if (found == null) return null;
			string name = Path.GetFileName(path);
			switch (Path.GetExtension(found))
			{
				case ".png": Texture2D t = new Texture2D(1, 1); t.LoadImage(File.ReadAllBytes(found)); t.name = name; o = t; break;
				case ".model": o = Model(name, File.ReadAllLines(found)); break;
				default: o = new TextAsset { name = name, text = File.ReadAllText(found) }; break;
			}
			return loaded[path] = o;
		}

		// Lines: "animation CLIP LENGTH" (the root's Animation), "renderer" (a renderer on the root), "child NAME" (a child with a renderer).
		static GameObject Model(string name, string[] lines)
		{
			GameObject root = new GameObject(name, false);
			foreach (string[] w in lines.Select(l => l.Trim().Split(' ')))
			{
				if (w[0] == "animation") root.AddComponent<Animation>().AddClip(new AnimationClip(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)));
				else if (w[0] == "renderer") Paint(root);
				else if (w[0] == "child")
				{
					GameObject child = new GameObject(w[1], false);
					child.transform.SetParentLocal(root.transform);
					Paint(child);
				}
			}
			return root;
		}
		static void Paint(GameObject go) { go.AddComponent<Renderer>().sharedMaterials = new[] { new Material(go.name, "_DecalColor") }; }

		/// <summary>
		/// Does nothing here, whereas Unity unloads assets that nothing references and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		// The screen is a blank (black) frame: no picture is drawn.
		public void ReadPixels(Rect source, int x, int y)
		{
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.black;
		}
		/// <summary>
		/// Empty here, whereas in Unity Apply uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, false);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					png.SetPixel((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), x, height - 1 - y);
				}
			return png.Save();
		}
		public bool LoadImage(byte[] data)
		{
			Png png = Png.Open(data);
			Resize(png.Width, png.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			// Always true here, whereas Unity returns false for bytes it cannot decode.
			return true;
		}
	}

	public struct WebCamDevice
	{
		public string name;
	}

	// The stand-in phone's cameras: a back and a front one, each giving blank frames.
	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices = { new WebCamDevice { name = "Back camera" }, new WebCamDevice { name = "Front camera" } };
		public int requestedWidth, requestedHeight;
		public bool isPlaying;
		public string deviceName;

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int fps)
		{
			this.deviceName = deviceName;
			this.requestedWidth = requestedWidth;
			this.requestedHeight = requestedHeight;
			name = deviceName;
			width = height = 16;
		}
		public void Play()
		{
			width = requestedWidth;
			height = requestedHeight;
			isPlaying = true;
			Debug.Log("WebCamTexture " + deviceName + " playing " + width + "x" + height);
		}
		public void Stop() { isPlaying = false; }
		public Color[] GetPixels() { return Enumerable.Repeat(Color.black, width * height).ToArray(); }
	}

	// The on-screen keyboard: the host types into the last one opened.
	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public static TouchScreenKeyboard last;
		public string text;
		public bool done, active = true;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			Debug.Log("Keyboard open: " + placeholder);
			return last = new TouchScreenKeyboard { text = text };
		}
	}

	public class WWW
	{
		public string text;
		public WWW(string url) { text = File.ReadAllText(url.Replace("file://", "")); }
	}

	public class WWWForm
	{
		public Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddBinaryData(string field, byte[] data, string fileName) { binaryData[field] = data; }
		public void AddField(string field, string value) { fields[field] = value; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only logs the clip's name, whereas Unity plays the sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + clip.name); }
	}
}
