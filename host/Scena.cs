/*
 * Builds the game's scene in code and drives it from typed commands. The constructor resets the
 * static state of both the engine and the game assemblies, points persistentDataPath at the save
 * folder, builds every object between setting Engine.loading and calling Engine.EndLoading, then
 * plays three seconds of frames. Run turns each line into one of several actions: presses, moves
 * and releases through Input; keyboard changes; paused or plain frames; or a printout. Most
 * commands end with Settle, so the animations they start have finished before the next line. The
 * game's scripts find much of what Build makes by object name, tag and child order, so those must
 * stay as they are set here.
 */
using System;
using System.Linq;
using UnityEngine;

// The engine's part: loads the scene that the scripts look up (the objects they find by name or tag, their components, clips and inspector fields), built in code, and plays it by the player's commands.
public class Scena
{
	/// <summary>
	/// One frame is 1/30 s. Wait, Touch and pause all step the engine by this amount.
	/// </summary>
	const float frame = 1 / 30f;

	// A new start of the game with its saves in folder.
	public Scena(string folder)
	{
		// Resets static state in both assemblies before anything is built, so a second Scena in
		// one process starts like the first.
		Engine.ResetStatics(typeof(GameObject).Assembly, typeof(MainClass).Assembly);
		// Set before Build, so every script added there sees the chosen save folder.
		Application.persistentDataPath = folder;
		Engine.loading = true;
		Build();
		Engine.EndLoading();
		Settle();
	}

	// One line the player typed.
	public void Run(string line)
	{
		// Splits at the first space only, into the command and everything after it, spaces
		// included. For example, "tap Interfejs splash ekran_1" gives rest "Interfejs splash
		// ekran_1".
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string rest = w.Length > 1 ? w[1] : string.Empty;
		switch (w[0])
		{
			case "tap": Touch(rest, 0, 0); break;
			case "drag":
				string[] d = rest.Split(' ');
				// The last two words are DX and DY in screen pixels, and all words before them
				// form the name. For example, "drag item0_3 -200 0" drags item0_3 200 pixels to
				// the left.
				Touch(string.Join(" ", d.Take(d.Length - 2)), float.Parse(d[d.Length - 2]), float.Parse(d[d.Length - 1]));
				break;
			case "back": Input.Back(); Settle(); break;
			case "type":
			case "enter":
				TouchScreenKeyboard k = TouchScreenKeyboard.last;
				// Only the most recent keyboard is used. With none, or with a closed one, nothing
				// changes and no frames are played.
				if (k == null || !k.active) { Console.WriteLine("No keyboard is open."); break; }
				// type replaces the keyboard's whole text with rest; enter only marks it done.
				if (w[0] == "type") k.text = rest; else k.done = true;
				Settle();
				break;
			case "wait": Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
			// Plays exactly one frame after pausing, not Settle's three seconds.
			case "pause": Engine.Pause(true); Engine.Frame(frame); break;
			case "resume": Engine.Pause(false); Settle(); break;
			case "show": Show(rest); break;
			// Program also sends quit when input ends, so PlayerPrefs are saved on end of input as
			// well.
			case "quit": PlayerPrefs.Save(); break;
			default: Console.WriteLine("Commands: tap NAME, drag NAME DX DY, back, type TEXT, enter, wait SECONDS, pause, resume, show NAME, quit"); break;
		}
	}

	public void Wait(float seconds)
	{
		// Steps the engine ceil(seconds / frame) times, at most 3000. Beyond that, the time is
		// spread over 3000 longer steps: wait 200 needs 6000 frames, so it plays 3000 steps of
		// 200/3000 ≈ 0.067 s each. Zero or negative seconds play no frame.
		int frames = (int)Math.Ceiling(seconds / frame);
		float dt = frames > 3000 ? seconds / 3000 : frame;
		for (int i = 0; i < Math.Min(frames, 3000); i++) Engine.Frame(dt);
	}

	// Enough frames for what a command started to play out.
	void Settle() { Wait(3); }

	/// <summary>
	/// Presses the object at a point chosen below. For a drag, it then moves in ten equal steps of
	/// (dx, dy)/10 with a frame after each and releases at the end point. A tap releases where it
	/// pressed.
	/// </summary>
	void Touch(string name, float dx, float dy)
	{
		// Uses GameObject.Find only, unlike Show, which also falls back to Engine.Named.
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine(name + " is not there."); return; }
		// Its middle, or else the first point of its box, row by row, that nothing covers.
		Bounds b = go.collider != null ? go.collider.bounds : new Bounds(go.transform.position, Vector3.zero);
		// The candidates are the box's centre, then a 9 by 9 grid at fractions 0.05 to 0.95 of the
		// box in steps of 0.1125. x varies fastest, and rows go up from the box's lower edge, so i
		// = 9 lies 0.05 across and 0.1625 up. A zero-size box gives 82 copies of the position.
		Vector3[] points = new[] { b.center }.Concat(Enumerable.Range(0, 81).Select(i => b.min + Vector3.Scale(b.size, new Vector3(0.05f + i % 9 * 0.1125f, 0.05f + i / 9 * 0.1125f, 0)))).ToArray();
		// Every projection and ray in Touch goes through Camera.main. A point is on screen when
		// its screen position lies within 0..width and 0..height, edges included.
		Func<Vector3, bool> onScreen = w => { Vector3 q = Camera.main.WorldToScreenPoint(w); return q.x >= 0 && q.y >= 0 && q.x <= Screen.width && q.y <= Screen.height; };
		RaycastHit hit;
		// A point is free when the ray through it hits nothing within 500 units, or hits this
		// object's own collider first.
		Func<Vector3, bool> free = w => onScreen(w) && (!Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(w)), out hit, 500) || hit.collider.gameObject == go);
		if (!points.Any(onScreen)) { Console.WriteLine(name + " is off the screen."); return; }
		// FirstOrDefault gives Vector3.zero when no point is free; the next line replaces that
		// value.
		Vector3 p = Camera.main.WorldToScreenPoint(points.FirstOrDefault(free));
		// When every on-screen point is covered, it still presses the first on-screen point, so
		// the press reaches whatever covers it, and reports this.
		if (!points.Any(free)) { p = Camera.main.WorldToScreenPoint(points.First(onScreen)); Console.WriteLine(name + " is covered."); }
		Input.Press(p);
		Engine.Frame(frame);
		// Runs only when dx or dy is not zero. i / 10 goes from 0.1 to 1.0, so the last move is
		// already at the end point.
		for (int i = 1; i <= 10 && (dx != 0 || dy != 0); i++)
		{
			Input.Move(p + new Vector3(dx, dy, 0) * (i / 10f));
			Engine.Frame(frame);
		}
		Input.Release(p + new Vector3(dx, dy, 0));
		Engine.Frame(frame);
		Settle();
	}

	/// <summary>
	/// Lookup used by Show: GameObject.Find first, then Engine.Named when Find gives null.
	/// </summary>
	public static GameObject Named(string name)
	{
		return GameObject.Find(name) ?? Engine.Named(name);
	}

	void Show(string name)
	{
		GameObject go = Named(name);
		if (go == null) { Console.WriteLine(name + " is not there."); return; }
		// The screen position comes from Camera.main, even for objects that other cameras draw.
		Vector3 s = Camera.main.WorldToScreenPoint(go.transform.position);
		// shown/hidden is activeInHierarchy. "(off)" marks an object whose own active flag is
		// false, as against one hidden only by a parent.
		Console.WriteLine(name + ": " + (go.activeInHierarchy ? "shown" : "hidden") + (go.activeSelf ? "" : " (off)") + ", at " + go.transform.position + ", screen (" + (int)s.x + ", " + (int)s.y + "), turned " + go.transform.rotation.eulerAngles);
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null) Console.WriteLine("  text \"" + t.text + "\"" + (t.font != null ? " in " + t.font.name : "") + ", size " + t.characterSize);
		Renderer r = go.renderer;
		// Lists each non-null shared material with its non-null textures (name and size) and its
		// colours.
		if (r != null)
			Console.WriteLine("  renderer " + (r.enabled ? "on" : "off") + string.Concat(r.sharedMaterials.Where(m => m != null).Select(m => ", material " + m.name
				+ string.Concat(m.textures.Where(x => x.Value != null).Select(x => " " + x.Key + "=" + x.Value.name + " (" + x.Value.width + "x" + x.Value.height + ")"))
				+ string.Concat(m.colors.Select(c => " " + c.Key + "=" + c.Value)))));
		if (go.collider != null) Console.WriteLine("  collider " + (go.collider.enabled ? "on" : "off"));
		ParticleSystem ps = go.particleSystem;
		if (ps != null) Console.WriteLine("  particles emitted " + ps.emitted + (ps.isPlaying ? ", playing" : ""));
	}

	// ---------- The scene ----------

	AnimationClip dollClip = new AnimationClip("Devojka_Idle", 4);
	/// <summary>
	/// Extra names go to the Material constructor alongside the name, such as "_DecalTex" for the
	/// head's first material.
	/// </summary>
	Material Mat(string name, params string[] extra) { return new Material(name, extra); }

	/// <summary>
	/// Sets local position and scale under parent, or world ones when parent is null; scale z stays
	/// 1.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0, float sx = 1, float sy = 1)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, 1);
		return go;
	}
	/// <summary>
	/// A visible, tappable object: a renderer with a material named after it, a BoxCollider, and
	/// the given layer (9 for the intro's buttons).
	/// </summary>
	GameObject Quad(string name, GameObject parent, float x, float y, float z = 0, float sx = 1, float sy = 1, int layer = 0)
	{
		GameObject go = Obj(name, parent, x, y, z, sx, sy);
		Paint(go);
		go.AddComponent<BoxCollider>();
		go.layer = layer;
		return go;
	}
	GameObject Paint(GameObject go) { go.AddComponent<Renderer>().sharedMaterials = new[] { Mat(go.name) }; return go; }
	GameObject Text(string name, GameObject parent, float x, float y, string text, float size = 0.3f)
	{
		// Placed 0.1 in front of its parent (z -0.1), with the regular font and a material of its
		// own name.
		GameObject go = Obj(name, parent, x, y, -0.1f);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		t.characterSize = size;
		t.font = regular;
		Paint(go);
		return go;
	}
	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (AnimationClip c in clips) a.AddClip(c);
		return a;
	}
	/// <summary>
	/// Half a second unless a length is given; the coins panel's events rely on that default.
	/// </summary>
	static AnimationClip Clip(string name, float length = 0.5f) { return new AnimationClip(name, length); }
	static ParticleSystem Particles(string name, GameObject parent) { return Obj(name, parent, 0, 0).AddComponent<ParticleSystem>(); }

	/// <summary>
	/// regular is the font Text gives every text mesh. All three fonts go to LanguageManager at the
	/// end of Build.
	/// </summary>
	Font regular = new Font("Regular"), fallBack = new Font("FallBack"), korean = new Font("Korean");

	void Build()
	{
		// MainClass first: it updates before LanguageManager (both react to the back key).
		GameObject main = Obj("Main Camera", null, 0, 0, -10);
		// The MainCamera tag makes this the camera Camera.main returns, which Touch, Show and
		// RotateGirl use.
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		MainClass mc = main.AddComponent<MainClass>();
		mc.clip = dollClip;

		GameObject sound = Obj("SoundManager", null, 0, 0);
		// The AudioSource is added before SoundManager, whose Awake takes it with GetComponent.
		sound.AddComponent<AudioSource>();
		SoundManager sm = sound.AddComponent<SoundManager>();
		sm.clipPopout = new AudioClip("popout"); sm.clipCategory = new AudioClip("category"); sm.clipClick = new AudioClip("click");
		sm.clipShutter = new AudioClip("shutter"); sm.clipBuy = new AudioClip("buy"); sm.clipPoeni = new AudioClip("poeni");

		Obj("Notifikacije", null, 0, 0).AddComponent<Notifikacije>();
		Obj("FacebookManager", null, 0, 0).AddComponent<FacebookManager>();
		Obj("GetJarReciverManager", null, 0, 0).AddComponent<GetJarReciverManager>();
		Particles("Plusici", null);

		// The room and the doll.
		mc.listBackgrounds = Enumerable.Range(0, 3).Select(i => Paint(Obj("Pozadina_" + i, null, 0, 0, 60, 17.8f, 10))).ToList();
		GameObject doll = Obj(HidePartOfGirl.imeObjektaDevojke, null, 0, -0.5f, 10);
		doll.tag = "Devojka";
		Anim(doll, dollClip);
		// Reads HidePartOfGirl's private static arrPartsName by reflection and makes one painted
		// child per part name. The parts stack down from y 4 in steps of 0.18, so part 2 sits at
		// 3.64.
		string[] parts = (string[])typeof(HidePartOfGirl).GetField("arrPartsName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		for (int i = 0; i < parts.Length; i++) Paint(Obj(parts[i], doll, 0, 4 - i * 0.18f, 0, 1.5f, 0.18f));
		// Gives the head five materials, the first with an extra _DecalTex slot. FindChild needs
		// parts named Glava and Grudi_Gore in that list.
		doll.transform.FindChild("Glava").renderer.sharedMaterials = new[] { Mat("Glava", "_DecalTex"), Mat("Kosa"), Mat("Zubi"), Mat("Obrve"), Mat("Oci") };
		doll.transform.FindChild("Grudi_Gore").renderer.sharedMaterials = new[] { Mat("Telo") };
		Obj("HolderTorbicaRame", doll, 0.6f, 2, -0.5f);
		Obj("HolderTorbicaRuka", doll, 0.9f, 0, -0.5f);
		// Nine clothing slots for listGameObject. Slots 1 and 2 hold the starting top and
		// trousers, and every slot whose name starts with "empty" is switched off.
		string[] start = { "empty0", "1_GEO_Odeca_Majica01", "1_GEO_Odeca_Pantalone01", "empty3", "empty4", "empty5", "empty6", "empty7", "empty8" };
		mc.listGameObject = start.Select(n => Obj(n, doll, 0, 0)).ToList();
		foreach (GameObject g in mc.listGameObject.Where(g => g.name.StartsWith("empty"))) g.SetActive(false);
		mc.listParticles = Enumerable.Range(0, 8).Select(i => Particles("Cestice_" + i, doll).gameObject).ToList();
		GameObject camera2 = Obj("Main Camera2", null, 0, 1, -10);
		camera2.AddComponent<Camera>();
		Anim(camera2, Clip("Kamera lebdi", 2));
		// RotateGirl sits on this second camera and turns the doll it is given.
		camera2.AddComponent<RotateGirl>().go_doll = doll;
		Obj("HolderTutorialGesture", null, 0, -2, 5);

		// The photo background from the phone's camera.
		GameObject phoneHolder = Obj("PhoneCamera holder", null, 0, 0, 50);
		Paint(Obj("PhoneCamera", phoneHolder, 0, 0)).AddComponent<PhoneCamera>();

		// The left column: categories and the way back to the menu.
		GameObject left = Obj("Levi holder", null, 0, 0);
		GameObject leftMain = Obj("Leva dugmad", left, 0, 0);
		// Move gets an empty first argument here, while the reset and photo-mode clips name a
		// child there. This clip slides the column 3 units to the left.
		Anim(leftMain, Clip("anim_LeftHolde").Move("", Vector3.zero, new Vector3(-3, 0, 0)));
		mc.go_LeftMain = leftMain;
		// Seven category buttons one unit apart, from y 3.6 down to -2.4. Each button's clip moves
		// it 0.3 to the right.
		mc.lisCategoryButtons = Enumerable.Range(0, 7).Select(i =>
		{
			GameObject b = Quad("Category_" + i, leftMain, 1, 3.6f - i, 0, 1.6f, 0.9f);
			Anim(b, Clip("dugme pretisnuto nestalo", 0.3f).Move("", new Vector3(1, 3.6f - i, 0), new Vector3(1.3f, 3.6f - i, 0)));
			return b;
		}).ToList();
		Quad("Back", leftMain, 1, 4.5f, 0, 1.6f, 0.7f);
		// The assignment inside the call stores the trail object in MainClass and gives it the
		// Trail clip in one step.
		Anim(mc.go_TrailCategory = Obj("Trail kategorija", null, -7, 0), Clip("Trail", 0.3f));

		// The top: coins and the coins panel's button; the right column: photo mode and backgrounds.
		Text("Money", null, -3, 4.5f, "0", 0.4f);
		Quad("InApp_0", null, -5, 4.5f, 0, 1.2f, 0.7f);
		Quad("Pozadina dugme1", null, 8.2f, 2.8f, 0, 0.8f, 0.8f);
		Quad("Pozadina dugme002", null, 8.2f, 1.8f, 0, 0.8f, 0.8f);
		Quad("Pozadina dugme003", null, 8.2f, 0.8f, 0, 0.8f, 0.8f);
		GameObject ssRight = Obj("ScreenShot desno", null, 9.34f, 0);
		GameObject ssHolder = Obj("ScreenShot holder", ssRight, 0, 0);
		// Foto mode moves the child Interfejs splash ekran_3 from x 2 to -1.14, not the holder
		// itself.
		Anim(ssHolder, Clip("anim_screenShotRight"), Clip("Foto mode").Move("Interfejs splash ekran_3", new Vector3(2, -0.2f, 0), new Vector3(-1.14f, -0.2f, 0)));
		Anim(Quad("ScreenShot", ssHolder, -1, 3.8f, 0, 0.8f, 0.8f), Clip("slikaj dugme lebdi", 1), Clip("slikaj dugme kad je stisnuto", 0.3f));
		Quad("Interfejs splash ekran_3", ssHolder, 2, -0.2f, 0, 0.8f, 0.8f);
		// Starts with its renderer off, while the collider Quad gave it stays enabled.
		Quad("ScreenShotClose", null, 8.34f, 3.8f, 1, 0.8f, 0.8f).renderer.enabled = false;
		Quad("CameraPlay", null, 8.2f, -1.2f, 0, 0.8f, 0.8f);
		Quad("Interfejs splash ekran_6", null, 8.2f, -2.2f, 0, 0.8f, 0.8f);
		GameObject blic = Obj("Blic", null, 0, 0, -30);
		// The Start transition plays the 0.2 s Blic clip, whose event at 0.2 s, its end, is named
		// startBlic.
		blic.AddComponent<Animator>().AddTransition("Start", true, Clip("Blic", 0.2f).Event(0.2f, "startBlic"));
		blic.AddComponent<Blic>();

		// The accessories' reset buttons, shown when the clip brings them down onto the screen.
		GameObject reset = Obj("Reset dugmici", null, 3, 6.5f);
		// Four buttons, DUGMICI dressup malecki_11 to _14, sit at x 0 to 3 under a holder at y
		// 6.5. The clip lowers each one by 2.6, to y 3.9.
		AnimationClip resetClip = Clip("Reset idugmici izlaze");
		for (int i = 0; i < 4; i++)
		{
			Quad("DUGMICI dressup malecki_" + (11 + i), reset, i, 0, 0, 0.8f, 0.8f);
			resetClip.Move("DUGMICI dressup malecki_" + (11 + i), new Vector3(i, 0, 0), new Vector3(i, -2.6f, 0));
		}
		Anim(reset, resetClip);

		// The items' row.
		GameObject scrollCamera = Obj("scroll_Camera", null, 0, 0, -10);
		scrollCamera.AddComponent<Camera>();
		// scroll_Camera carries HorizontalMultyScroll; QuadItem finds this camera by that name.
		HorizontalMultyScroll scroll = scrollCamera.AddComponent<HorizontalMultyScroll>();
		// Starts at y -7, and its clip raises it to -3.9. HorizontalMultyScroll takes its x of
		// -5.5 as the row's start.
		scroll.go_scrollHolder = Obj("scroll holder", null, -5.5f, -7);
		Anim(scroll.go_scrollHolder, Clip("anim_scrollHolder").Move("", new Vector3(-5.5f, -7, 0), new Vector3(-5.5f, -3.9f, 0)));
		// Thirty quads 1.6 apart, matching HorizontalMultyScroll's brojQuadova and razmak. The
		// scripts read children by index: lock Katanac (0, holding the price text Cena), label
		// Novo (1), and buy button Kupi (2, holding its text). The number after "_" is parsed back
		// as the slot.
		for (int i = 0; i < 30; i++)
		{
			GameObject q = Quad("item0_" + i, scroll.go_scrollHolder, i * 1.6f, 0, 0, 1.4f, 1.4f);
			// Katanac gets no collider, so a ray on the lock goes on to the quad's own collider.
			Text("Cena", Paint(Obj("Katanac", q, 0.3f, -0.3f, -0.1f, 0.4f, 0.4f)), 0, -0.6f, "");
			Text("Novo", q, -0.3f, 0.35f, "", 0.15f);
			GameObject kupi = Quad("Kupi", q, 0, 0.75f, -1, 0.9f, 0.3f);
			Text("Kupi tekst", kupi, 0, 0, "", 0.2f);
			// The buy button starts off; QuadItem's showBuyButton switches it on.
			kupi.SetActive(false);
			q.AddComponent<QuadItem>();
		}

		// The photo: its frame, the share icons, the post's text.
		GameObject okvir = Obj("okvir slike", null, 0, 12, -8);
		Anim(okvir, Clip("Fotka dolazi").Move("", new Vector3(0, 12, -8), new Vector3(0, 0.3f, -8)));
		okvir.AddComponent<OkvirSlike>();
		Paint(Obj("SLIKA textura", okvir, 0, 0, 0, 6, 6));
		Quad("OkvirSlikeClose", okvir, 3.4f, 3.4f, -0.5f, 0.7f, 0.7f);
		GameObject share = Obj("Share IKONE", null, 0, -12, -8);
		// The icons rise from y -12 to -4.2. This clip's Show names Share ikone_0, whose renderer
		// starts off.
		Anim(share, Clip("Share ikone dolaze").Move("", new Vector3(0, -12, -8), new Vector3(0, -4.2f, -8)).Show("Share ikone_0"));
		for (int i = 0; i < 4; i++) Quad("Share ikone_" + i, share, i * 2 - 3, 0, 0, 1.2f, 1.2f);
		share.transform.GetChild(0).renderer.enabled = false;
		Obj("Share windows", null, 0, 0, -8);
		GameObject post = Obj("HolderTextInput", null, 0, 0, -9);
		Text("Tekst posta", post, 0, 0.5f, "", 0.08f);
		Quad("GetTastature", post, 0, 0.5f, 0, 4, 1.5f);
		Text("Tekst dugmeta", Quad("ShareButton", post, 2.5f, -1.5f, -0.5f, 1.6f, 0.7f), 0, 0, "Share", 0.2f);
		Quad("ShareClose", post, 2.8f, 1.6f, -0.5f, 0.5f, 0.5f);
		GameObject freeCoins = Obj("Free coins holder", null, -1, 4.5f);
		GameObject freeButton = Quad("Free coins dugme", freeCoins, 0, 0, 0, 1.6f, 0.7f);
		Anim(freeButton, Clip("Free coins skace"));
		Text("Free coins tekst", freeButton, 0, 0, "Free coins", 0.1f);

		// The coins panel, over a plane that closes it.
		GameObject plane = Quad("Plane016", Obj("Holder inupp2", null, 0, 0), 0, 12, -4, 17.8f, 10);
		Anim(plane, Clip("Inapp izlazi").Move("", new Vector3(0, 12, -4), new Vector3(0, 0, -4)));
		// The holder sits at x -5.839348 and the panel at +5.839348 inside it, so the panel is
		// centred on world x 0. The holder's y of 8, plus the clip's -8, brings the panel to 0.
		GameObject inApp = Obj("InApp panel", Obj("InApp holder", null, -5.839348f, 8), 5.839348f, 0, -5);
		// An 8 by 6 box, so rays on the panel hit it before reaching the closing plane behind it.
		inApp.AddComponent<BoxCollider>().size = new Vector3(8, 6, 1);
		// With the default 0.5 s length, CloseEvent sits at the clip's start and OpenEvent at its
		// end.
		Anim(inApp, Clip("Inapp izlazi").Move("", new Vector3(5.839348f, 0, -5), new Vector3(5.839348f, -8, -5)).Event(0, "CloseEvent").Event(0.5f, "OpenEvent"));
		inApp.AddComponent<InApp1>();
		mc.go_InAppButton = inApp;
		Obj("coinIcon", inApp, -3, 2.5f, -1);
		GameObject[] buttons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Row 0 sits at x 0. Rows 1 and 2 sit at -6.495648 with their buttons at +6.495648
			// inside, so all three buttons line up at panel x 0, at y 1.5, 0 and -1.5.
			float x = i == 0 ? 0 : -6.495648f;
			buttons[i] = Quad("InAppGet_Button" + i, Obj("Red" + i, inApp, x, 1.5f - i * 1.5f), -x, 0, -1, 4, 1);
			Text("Tekst", buttons[i], 0, 0, "Free coins", 0.05f);
			Obj("coinIcon", buttons[i], -0.4f, 0, -0.1f);
		}
		mc.go_InAppButton1 = buttons[1];
		mc.go_InAppButton2 = buttons[2];
		Quad("LikeFacebook", inApp, 0, -2.6f, -1, 3, 0.7f);

		// The daily reward and the card of new items.
		GameObject claim = Obj("Claim money_2", null, 0, 10, -7);
		Anim(claim, Clip("Colect coins sialzi").Move("", new Vector3(0, 10, -7), new Vector3(0, 0, -7)));
		claim.AddComponent<DailyRewards>();
		Text("Claim coins tekst", Obj("Claim money_0", claim, 0, 0.5f, -0.5f), 0, 0, "0", 0.4f);
		GameObject claimButton = Quad("Claim money_1", claim, 0, -1.5f, -0.5f, 3, 1);
		// The Collect button starts unable to take taps.
		claimButton.collider.enabled = false;
		Text("Collect", claimButton, 0, 0, "Collect", 0.1f);
		Particles("coins collected", claim);
		// The card's holder is at y 8, and its clip moves the card down 8, to 0. Pokloni reads
		// children by index: title (0), subtitle (1), then Poklon_0 to _5 (2 to 7), each with its
		// text as child 0.
		GameObject card = Obj("Kartica pokloni_2", Obj("Pokloni holder", null, 0, 8), 0, 0, -7);
		card.AddComponent<BoxCollider>().size = new Vector3(8, 5, 1);
		Anim(card, Clip("Inapp izlazi").Move("", new Vector3(0, 0, -7), new Vector3(0, -8, -7)));
		Text("Naslov", card, 0, 1.8f, "");
		Text("Podnaslov", card, 0, 1.2f, "", 0.2f);
		for (int i = 0; i < 6; i++) Text("Poklon tekst", Paint(Obj("Poklon_" + i, card, i * 1.2f - 3, -0.5f, -0.1f)), 0, -0.6f, "", 0.15f);
		card.AddComponent<Pokloni>();

		// The intro, over everything until Play; its buttons on layer 9.
		GameObject cameraIntro = Obj("Camera intro", Obj("INTRO 1", null, 0, 0, -20), 0, 0);
		cameraIntro.AddComponent<Camera>();
		GameObject maska = Obj("intro maska", cameraIntro, 0, 0);
		Animator intro = maska.AddComponent<Animator>();
		// Start 1 plays the intro leaving, with StartAnimation at 0 s and EndAnimation at 1 s.
		// Start 2 plays it coming back, with only EndAnimation, at its end.
		intro.AddTransition("Start", 1, Clip("Intro izlazi", 1).Event(0, "StartAnimation").Event(1, "EndAnimation"));
		intro.AddTransition("Start", 2, Clip("Intro ulazi", 1).Event(1, "EndAnimation"));
		maska.AddComponent<IntroAnimation>();
		Text("Play", Quad("Interfejs splash ekran_1", maska, 0, -1, 0, 3, 1, 9), 0, 0, "Play");
		// Uses a SpriteRenderer instead of a painted material, plus a collider, on the intro's
		// layer 9.
		GameObject languageButton = Obj("ButtonLanguage", maska, 7.5f, 4, 0, 1, 0.7f);
		languageButton.AddComponent<SpriteRenderer>();
		languageButton.AddComponent<BoxCollider>();
		languageButton.layer = 9;
		Text("RemoveAds", Quad("Interfejs splash ekran_0.5", maska, -3, -3, 0, 2.5f, 0.8f, 9), 0, 0, "Remove ads", 0.1f);
		Text("Restore", Quad("Interfejs splash ekran_0", maska, 3, -3, 0, 2.5f, 0.8f, 9), 0, 0, "Restore", 0.1f);
		cameraIntro.AddComponent<Intro>();

		// The language list, sliding in over the intro; its buttons on layer 11.
		GameObject language = Obj("Jezici kamera", null, 0, 0, -20);
		language.AddComponent<Camera>();
		// The panel starts 20 units to the right, and its clip slides it to 0.
		GameObject panel = Obj("Jezici panel", Obj("Jezici holder", language, 0, 0), 20, 0);
		Anim(panel, Clip("Language ulazi").Move("", new Vector3(20, 0, 0), new Vector3(0, 0, 0)));
		GameObject slider = Obj("Jezici slajder", panel, 0, 0, -5);
		// One flag button per code, named by the code itself, with sprite "Zastava" plus the code.
		// The buttons sit on layer 11, from y 2.8 down in steps of 1.2.
		string[] codes = { "_en", "_srb", "_kor", "_ar" };
		for (int i = 0; i < codes.Length; i++)
		{
			GameObject b = Obj(codes[i], slider, 5, 2.8f - i * 1.2f, 0, 3, 1);
			b.AddComponent<SpriteRenderer>().sprite = new Sprite("Zastava" + codes[i]);
			b.AddComponent<BoxCollider>();
			b.layer = 11;
		}
		LanguageManager lm = language.AddComponent<LanguageManager>();
		lm.regularFont = regular;
		lm.fallBackFont = fallBack;
		lm.koreanFont = korean;
	}
}
