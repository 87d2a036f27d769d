using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A start of the game in a fresh save folder (prefs.txt written first), what the stand-ins printed, and what the player sees.
class Game
{
	public const string Play = "tap Interfejs splash ekran_1";
	static readonly string Root = Path.Combine(Path.GetTempPath(), "dressup-tests");
	/// <summary>
	/// Runs once per test process and clears the folders left by earlier runs; each Game then takes
	/// its own Guid folder.
	/// </summary>
	static Game() { if (Directory.Exists(Root)) Directory.Delete(Root, true); }
	public readonly string Dir = Path.Combine(Root, Guid.NewGuid().ToString());
	public readonly StringWriter Log = new StringWriter();
	public Scena S;

	public Game(params string[] prefs)
	{
		Directory.CreateDirectory(Dir);
		File.WriteAllLines(Path.Combine(Dir, "prefs.txt"), prefs);
		Start();
	}
	void Start()
	{
		// Redirects the console for the whole process, which works only because the assembly
		// attribute turns off parallel test runs.
		Console.SetOut(Log);
		// The notifications table is static, so it is cleared here and each test sees only the
		// notifications its own game scheduled.
		AndroidSide.Activity.notifications.Clear();
		S = new Scena(Dir);
	}
	public Game Run(params string[] lines) { foreach (string l in lines) S.Run(l); return this; }
	public void Restart() { S.Run("quit"); Start(); }
	public string Out => Log.ToString();
	public string SaveFile(string name) => Path.Combine(Dir, name);
	public string Prefs => File.ReadAllText(SaveFile("prefs.txt"));

	public static GameObject O(string name) => Scena.Named(name);
	public static string Text(string name) => O(name).GetComponent<TextMesh>().text;
	public static int Coins => int.Parse(Text("Money"));
	public static string Ago(double days) => DateTime.Now.AddDays(-days).ToString();
	public static GameObject Doll => O(HidePartOfGirl.imeObjektaDevojke);
	public static bool Worn(string model) => O(model) != null && O(model).activeInHierarchy;
	public static bool Shown(string part) => Doll.transform.FindChild(part).gameObject.activeSelf;
	public static Material DollMat(string part, int i = 0) => Doll.transform.FindChild(part).renderer.sharedMaterials[i];
	public static float Y(string name) => O(name).transform.localPosition.y;
	/// <summary>
	/// Accepts values within 0.01 either side of the expected one.
	/// </summary>
	public static void Near(double expected, double actual) => Assert.InRange(actual, expected - 0.01, expected + 0.01);
	public static void Colour(Color c, double r, double g, double b) { Near(r, c.r); Near(g, c.g); Near(b, c.b); }
}
