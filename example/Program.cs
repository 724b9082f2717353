// The start: does the engine's part. It builds the scenes from the real classes with the values a
// scene would give them, runs the frames, reads a player's input, one line a step, from standard
// input and prints what the screen shows after each step.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	/// <summary>
	/// Set once in Main from a bare "classic" argument; Build reads it each time "Menu" is made to
	/// choose between the GUIText menu and the canvas menu.
	/// </summary>
	static bool classic;
	/// <summary>
	/// The folder given after "--capture"; while it is set, every scene Build makes gets a
	/// capturing camera writing there.
	/// </summary>
	static string capture;

	static void Main(string[] args) {
		classic = args.Contains("classic");
		int c = Array.IndexOf(args, "--capture");
		if (c >= 0) { capture = args[c + 1]; Directory.CreateDirectory(capture); }
		// The path is relative, so settings and scores live in the working directory, which the
		// tests set to a fresh folder.
		PlayerPrefs.Open("playerprefs.txt");
		// Must be set before the first frame, since Engine.Frame calls the builder as soon as a
		// load is pending.
		Engine.sceneBuilder = Build;
		// Only records the name; the splash is built inside the frame below, and Frames adds a
		// frame so its Start has run before the first Show.
		Application.LoadLevel("splash");
		Frames(1);
		Show();
		string line;
		// Stops once a script has called Application.Quit or input is closed; a step after a quit
		// is never read.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Splits at the first space only, so an argument keeps its spaces; an empty line gives
			// the word "".
			string[] w = line.Split(' ', 2);
			string arg = w.Length > 1 ? w[1] : "";
			int frames = 1;
			switch (w[0]) {
				case "click":
					// Acts on every object with that name, so the canvas menu's two Back buttons
					// are both pressed.
					foreach (GameObject g in Engine.objects.FindAll(g => g.name == arg)) {
						g.SendMessage("OnMouseDown");
						Press(g.GetComponent<Button>());
					}
					break;
				case "key":
					Input.keys.Add(arg);
					// Return and space also count as Submit and press whichever Button was last
					// selected.
					if (arg == "return" || arg == "space") { Input.keys.Add("Submit"); Press(Button.selected); }
					if (arg == "escape" || arg == "backspace") Input.keys.Add("Cancel");
					frames = 2; // down for a frame, then up
					break;
				case "mouse": Input.axes["Mouse X"] = 1; break;
				// Only x is set; with the stub's 800-wide screen, "touch 100" is on the left half.
				case "touch": Input.touches.Add(new Touch { position = new Vector2(float.Parse(arg), 0) }); break;
				// Seconds are turned into frames at the current frame length: with 0.02 s, "wait
				// 2.2" runs 110 frames.
				case "wait": frames = (int)Math.Round(float.Parse(arg) / Time.deltaTime); break;
				case "score":
					if (Application.loadedLevelName != "Game") { Console.Error.WriteLine("No game is running"); break; }
					Score.score = float.Parse(arg);
					Application.LoadLevel("GameOver");
					break;
				case "": break;
				default: Console.Error.WriteLine("Unknown step: " + line); break;
			}
			// Runs even after an unknown step, so each line read gives one printed screen.
			Frames(frames);
			Show();
		}
	}

	static void Press(Button b) {
		// A missing or destroyed button, one that is off, or one with no listener does nothing.
		if (b && b.interactable) b.onClick?.Invoke();
	}

	// A scene that loads in a frame runs one frame of its own before it shows.
	static void Frames(int n) {
		for (int i = 0; i < n; i++) {
			string before = Application.loadedLevelName;
			Engine.Frame();
			// Input lasts one frame, so a key pressed by a step is up again on the next frame.
			Input.keys.Clear();
			Input.axes.Clear();
			Input.touches.Clear();
			// The frame that loads a scene is not counted, so the new scene gets a frame of its
			// own; for example, "wait 1" across a load runs 51 frames.
			if (Application.loadedLevelName != before && !Engine.quit) i--;
		}
	}

	static void Show() {
		Console.WriteLine("== " + Application.loadedLevelName + " ==");
		foreach (GameObject g in Engine.objects) {
			// Each component becomes a phrase or null, and the first matching case wins; nulls are
			// dropped, so a disabled Renderer adds nothing and an object with nothing shown prints
			// no line.
			string[] shown = g.components.Select(c => c is GUIText t ? Say(t.text, t.color, t.fontSize)
				: c is Text x ? Say(x.text, x.color, x.fontSize)
				: c is GUITexture p ? "picture " + p.color
				: c is Renderer r && r.enabled ? "colour " + r.material.color
				: c is AudioSource a ? (a.isPlaying ? "music plays " + a.clip.name : "music stopped")
				: c is Button b ? (b.interactable ? "button" : "button (off)") + (b == Button.selected ? ", selected" : "")
				: c is Toggle o ? (o.isOn ? "toggle on" : "toggle off")
				: c is MenuScreen ? "screen" : null).Where(s => s != null).ToArray();
			if (shown.Length > 0) Console.WriteLine(g.name + ": " + string.Join(", ", shown) + " at " + g.transform.position);
		}
	}

	static string Say(string text, Color c, int size) {
		// Line breaks become " / " so each object stays on one line: "SynthR\n> Theme" prints as
		// "SynthR / > Theme".
		return "\"" + text.Replace("\n", " / ") + "\" " + c + " size " + size;
	}

	/// <summary>
	/// An unknown name returns false, which makes Engine.Frame report it and keep the current
	/// scene; "Game" adds only the optional camera.
	/// </summary>
	static bool Build(string scene) {
		switch (scene) {
			case "splash":
				GameObject splash = new GameObject("Splash");
				splash.AddComponent<GUITexture>().color = new Color(1, 1, 1, 1);
				splash.AddComponent<splash>();
				new GameObject("AdcolonyAds").AddComponent<DisplayAd>().zoneID = "menu";
				GameObject audio = Label("Audio", "", 0.5f, 0.03f).gameObject;
				audio.AddComponent<AudioSource>().clip = new AudioClip { name = "Theme" };
				audio.AddComponent<PlayAudio>();
				break;
			case "Menu":
				if (classic) ClassicMenu(); else CanvasMenu();
				break;
			case "Options":
				Option("Sound", "sound", 0.6f, 0);
				Option("Online", "online", 0.4f, 1);
				Item("Back", "Back", 0, 0.2f);
				break;
			case "Scores":
				Label("High Scores", "High Scores", 0.5f, 0.6f).gameObject.AddComponent<ScoresDisplay>();
				Label("Label", "", 0.5f, 0.9f);
				ToggleScores toggle = Label("Switch", "", 0.95f, 0.5f).gameObject.AddComponent<ToggleScores>();
				toggle.mode1Label = "Normal";
				toggle.mode2Label = "Hard";
				Item("Back", "Back", 0, 0.1f);
				break;
			case "Game":
				break;
			case "GameOver":
				GameObject time = new GameObject("Time");
				time.AddComponent<Text>().fontSize = 30;
				time.AddComponent<setToScore>();
				Item("Back", "Back", 0, 0.2f);
				break;
			default:
				return false;
		}
		if (capture != null) {
			CamCap cam = new GameObject("Camera").AddComponent<CamCap>();
			cam.slowdown = true;
			cam.rate = 30;
			cam.scale = 1;
			cam.location = capture + "/";
		}
		return true;
	}

	static GUIText Label(string name, string text, float x, float y, Transform parent = null) {
		GUIText t = new GameObject(name, parent).AddComponent<GUIText>();
		t.text = text;
		t.fontSize = 30;
		// This sets the world position; under a parent, the stub stores it relative to that
		// parent's position.
		t.transform.position = new Vector3(x, y, 0);
		return t;
	}

	static Btn Item(string name, string goTo, int index, float y, Transform parent = null) {
		// The label's text is its own name, which is also what a "click" step looks for.
		Btn b = Label(name, name, 0.5f, y, parent).gameObject.AddComponent<Btn>();
		b.goTo = goTo;
		b.index = index;
		return b;
	}

	static void Option(string name, string key, float y, int index) {
		OptionToggle o = Item(name, "option", index, y).gameObject.AddComponent<OptionToggle>();
		o.toggle = key;
		o.onText = name + ": on";
		o.offText = name + ": off";
	}

	static void ClassicMenu() {
		Label("Title", "Title", 0.5f, 0.9f).gameObject.AddComponent<TitleShake>();
		// Each item is made at y 0 as a child of this object; the arrangeText on it positions
		// them.
		Transform items = new GameObject("Items").transform;
		items.gameObject.AddComponent<arrangeText>();
		// listed from the bottom of the screen up
		Item("Quit", "Quit", 4, 0, items);
		Item("Scores", "Scores", 3, 0, items);
		Item("Options", "Options", 2, 0, items);
		Btn hard = Item("Hard", "Game", 1, 0, items);
		hard.hardmode = true;
		UnlockedAt lockText = hard.gameObject.AddComponent<UnlockedAt>();
		lockText.LockedText = "Hard (locked)";
		lockText.UnlockedText = "Hard";
		lockText.locked = new Color(0.5f, 0.5f, 0.5f, 1);
		lockText.unlocked = new Color(1, 0.3f, 0.3f, 1);
		Item("Play", "Game", 0, 0, items);
		GUIText hint = Label("Hint", "Arrow keys and Enter, or click", 0.5f, 0.08f);
		hint.color = new Color(1, 1, 1, 0);
		hint.gameObject.AddComponent<WaitFadeIn>();
		GameObject fader = new GameObject("Fader");
		// The Renderer is what Show prints as "colour" while it stays enabled.
		fader.AddComponent<Renderer>();
		fadeIn fade = fader.AddComponent<fadeIn>();
		fade.start = new Color(0, 0, 0, 1);
		fade.target = new Color(0, 0, 0, 0);
		fade.speed = 1;
		fade.destroyOnFinished = true;
		new GameObject("kwit").AddComponent<kwit>();
	}

	static void CanvasMenu() {
		new GameObject("NullButton").AddComponent<Button>().interactable = false;
		MenuNav nav = new GameObject("MenuNav").AddComponent<MenuNav>();
		nav.speed = 100;
		Transform main = MenuPage("Main", true);
		// Selected from the start, so return or space on a fresh menu presses Play.
		UIButton("Play", main, () => StartGame(false)).GetComponent<Button>().Select();
		UnlockedAtUI lockText = UIButton("Hard", main, () => StartGame(true)).AddComponent<UnlockedAtUI>();
		lockText.LockedText = "Hard (locked)";
		lockText.UnlockedText = "Hard";
		lockText.locked = new Color(0.5f, 0.5f, 0.5f, 1);
		lockText.unlocked = new Color(1, 0.3f, 0.3f, 1);
		UIButton("Options", main, () => nav.Navigate("Options1"));
		UIButton("Scores", main, () => nav.Navigate("Scores1"));
		UIButton("Quit", main, () => nav.Navigate("quit"));
		Transform options = MenuPage("Options", false);
		foreach (string name in new[] { "Sound", "Online" }) {
			// Declared before the call so the lambda can capture g; the lambda only reads it on a
			// click, after g has been assigned.
			GameObject g = null;
			g = UIButton(name, options, () => nav.ToggleChild(g));
			ToggleName t = g.AddComponent<ToggleName>();
			t.onText = name + ": on";
			t.offText = name + ": off";
			t.optionToToggle = name.ToLower();
			t.defltOn = true;
			new GameObject("Toggle", g.transform).AddComponent<Toggle>();
		}
		UIButton("Back", options, () => nav.Navigate("Main0"));
		Transform scores = MenuPage("Scores", false);
		// These are the same prefixes Score uses: "" for normal times and "h" for hard ones.
		foreach (string mode in new[] { "", "h" }) {
			GameObject list = new GameObject(mode == "" ? "Normal" : "Hard", scores);
			list.AddComponent<Text>().fontSize = 30;
			list.AddComponent<scorifier>().mode = mode;
		}
		UIButton("Back", scores, () => nav.Navigate("Main0"));
	}

	static Transform MenuPage(string name, bool init) {
		GameObject g = new GameObject(name);
		MenuScreen s = g.AddComponent<MenuScreen>();
		s.screenName = name;
		s.init = init;
		// screens that are not shown wait out of view
		g.transform.localPosition = init ? Vector3.zero : Vector3.up * 1000;
		return g.transform;
	}

	static GameObject UIButton(string name, Transform screen, Action click) {
		GameObject g = new GameObject(name, screen);
		Text t = g.AddComponent<Text>();
		t.text = name;
		t.fontSize = 30;
		// Replaces any listener rather than adding one.
		g.AddComponent<Button>().onClick = click;
		return g;
	}

	static void StartGame(bool hard) {
		// Static, so the value outlasts the scene load and Score reads it when the game ends.
		LevelGen.hardMode = hard;
		Application.LoadLevel("Game");
	}
}
