// The host's part of the game, and no more: as Unity would on a phone, it loads the first scene,
// builds each scene it reaches the way the scene files would hold it, and presses what a player
// would. The game's own scripts decide every step.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives one run from the Splash scene to a gameplay scene; Main returns 0 when a gameplay scene
/// loads and 1 when any wait runs out.
/// </summary>
static class Program
{
	/// <summary>
	/// Handed to SelectionManager.Scenes; index i also names zoomPopups[i], and loading any of
	/// these scenes counts as success in Main.
	/// </summary>
	static readonly string[] gameplayScenes = { "Asthma", "Eye", "Head", "Knee", "Ribcage", "Stomach", "BloodCount", "Throat" };
	/// <summary>
	/// Set by Build when the matching scene loads and read by Main afterwards, so Main touches each
	/// only after waiting for that scene.
	/// </summary>
	static Button mainMenuPlay;
	static GameObject patient;
	static SelectionManager selection;

	static int Main()
	{
		// ScreenOf and the camera's screen-to-world mapping both read this size, so the tap
		// position depends on it.
		Engine.SetScreen(1280, 720);
		Engine.SetBuildOrder("Splash", "MainMenu");
		// Subscribed before LoadFirstScene so the Splash scene is built as well; each later load
		// rebuilds its scene through the same handler.
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		Console.WriteLine("GAMEPLAY_NO " + MyUtils.GetInt(MyConstants.GAMEPLAY_NO) + ", music " + MyUtils.GetBool(MyConstants.KEY_SOUND) +
			", effects " + MyUtils.GetBool(MyConstants.SFX_KEY_SOUND));

		Engine.LoadFirstScene("Splash");
		// A wait that runs past RunUntil's frame limit ends the program with 1.
		if (!RunUntil(() => Application.loadedLevelName == "MainMenu")) return 1;
		// One more second of frames lets the new scene's Start and first Updates run before any
		// input arrives.
		Engine.Run(1);
		Engine.Click(mainMenuPlay);
		if (!RunUntil(() => Application.loadedLevelName == "SelectionScreen")) return 1;
		Engine.Run(1);
		// With the patient at (-3, -1), orthographic size 5 and a 1280x720 screen, ScreenOf gives
		// (424, 288), which maps back inside the patient's 2 by 3 box collider, so the tap reaches
		// that object.
		Engine.Tap(ScreenOf(patient.transform.position));
		Engine.Run(1);
		// The saved gameplay number picks the popup; a value outside 0 to 7 would throw on the
		// array index.
		int gp = MyUtils.GetInt(MyConstants.GAMEPLAY_NO);
		// Child 1 is the Play button because Build adds Close first; Click does nothing unless the
		// tap has made this popup active.
		Engine.Click(selection.zoomPopups[gp].transform.GetChild(1).GetComponent<Button>());
		if (!RunUntil(() => Array.IndexOf(gameplayScenes, Application.loadedLevelName) >= 0)) return 1;
		return 0;
	}

	static bool RunUntil(Func<bool> done)
	{
		// At most 1500 frames of 0.02 s each, about 30 seconds of game time.
		for (int i = 0; i < 1500 && !done(); i++) Engine.Step();
		if (!done()) Console.WriteLine("Stuck in " + Application.loadedLevelName);
		return done();
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// With worldPositionStays false, positions set afterwards are relative to the parent.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	static Button UIButton(string name, GameObject parent, Action onClick)
	{
		Button b = Obj(name, parent).AddComponent<Button>();
		b.gameObject.AddComponent<Image>();
		if (onClick != null) b.onClick.AddListener(() => onClick());
		return b;
	}

	static GameObject LoadingScreen()
	{
		GameObject loading = Obj("LoadingScreen");
		// Starts hidden; the scripts holding it as LoadingScreen decide when to show it.
		loading.SetActive(false);
		loading.AddComponent<LoadingScreen>().bar = Obj("bar", loading).AddComponent<Image>();
		loading.GetComponent<LoadingScreen>().bar.fillAmount = 0;
		return loading;
	}

	static Vector2 ScreenOf(Vector3 world)
	{
		Camera cam = Camera.main;
		// h and w are half the visible height and width; the mapping assumes the camera sits at x
		// = y = 0, where Build places it.
		float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
		return new Vector2((world.x + w) / (2 * w) * Screen.width, (world.y + h) / (2 * h) * Screen.height);
	}

	static void Build(string scene)
	{
		// Every scene gets a fresh tagged camera, since a load destroys the old roots and
		// Camera.main and taps need one.
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 5;

		if (scene == "Splash")
		{
			GameObject sound = Obj("SoundController");
			SoundController sc = sound.AddComponent<SoundController>();
			// Gives each public AudioSource field of SoundController its own AudioSource on the
			// same object.
			foreach (FieldInfo f in typeof(SoundController).GetFields())
				if (f.FieldType == typeof(AudioSource)) f.SetValue(sc, sound.AddComponent<AudioSource>());
			Obj("AdsController").AddComponent<AdsController>();
			GameObject fade = Obj("Fade");
			fade.AddComponent<Image>();
			fade.AddComponent<Fade>();
			Obj("SplashManager").AddComponent<SplashManager>();
		}
		else if (scene == "MainMenu")
		{
			GameObject canvas = Obj("Canvas");
			GameObject loading = LoadingScreen();
			MainMenuScript menu = Obj("MainMenuScript").AddComponent<MainMenuScript>();
			menu.LoadingScreen = loading;
			mainMenuPlay = UIButton("Play", canvas, menu.PlayClicked);
			mainMenuPlay.gameObject.AddComponent<TweenScale>();
			// The private play field can only be filled through reflection from here.
			typeof(MainMenuScript).GetField("play", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, mainMenuPlay.gameObject);

			SettingsButton settings = Obj("SettingsButton").AddComponent<SettingsButton>();
			settings.setting = UIButton("Setting", canvas, settings.SettingButtonClick).gameObject;
			settings.home = UIButton("Home", settings.setting, () => settings.HomeButtonClick("MainMenu")).gameObject;
			settings.music = UIButton("Music", settings.setting, settings.MusicBtnClick).gameObject;
			settings.rate = UIButton("Rate", settings.setting, settings.RateButtonClick).gameObject;
			settings.musicOnLocation = "music_on";
			settings.musicOffLocation = "music_off";
			settings.home_offset = -1.2f;
			settings.music_offset = -2.4f;
		}
		else if (scene == "SelectionScreen")
		{
			GameObject canvas = Obj("Canvas");
			selection = Obj("SelectionManager").AddComponent<SelectionManager>();
			selection.LoadingScreen = LoadingScreen();
			selection.Scenes = gameplayScenes;
			selection.zoomPopups = new GameObject[gameplayScenes.Length];
			for (int i = 0; i < gameplayScenes.Length; i++)
			{
				// A fresh n on each pass keeps each lambda's own index; capturing i would give
				// every button 8.
				int n = i;
				GameObject popup = Obj("ZoomPopup_" + gameplayScenes[i], canvas);
				UIButton("Close", popup, () => selection.ClosePopup(n));
				UIButton("Play", popup, () => selection.PlayClicked(n));
				// Popups start hidden, so clicks on their buttons are ignored until the game shows
				// one.
				popup.SetActive(false);
				selection.zoomPopups[i] = popup;
			}
			patient = Obj("WaitingPatient");
			patient.transform.position = new Vector3(-3, -1, 0);
			patient.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("patient");
			patient.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
			selection.spc = patient.AddComponent<SelectionPopupClicked>();
			GameObject rate = Obj("RatePopup", canvas);
			// Placed 1000 units below its parent, out of view.
			rate.transform.localPosition = new Vector3(0, -1000, 0);
			rate.AddComponent<RatePopup>();
		}
		else Console.WriteLine("Gameplay scene " + scene + " has loaded (not built here: the example ends)");
	}
}
