/*
 * Drives the main menu, its settings panel, the sound controller, the loading bar and the splash
 * animation on a simulated engine clock. Each test asserts what is shown, played, opened or loaded
 * at set times. Every test begins with World.Reset, and MenuScene also turns sound on and starts
 * the persistent helpers before the first step. PlayLeadsToSelection and LinksOpen hold the
 * timelines that both MainMenuScript and ManagerScript must meet, so the two menus are checked
 * against the same expectations. Reflection sets a private field where the component exposes no
 * public one.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// The main menu as reached from the splash: music on, persistent helpers already started.
	static void MenuScene()
	{
		World.Reset();
		// The sound pref is set before the scene loads; SoundFollowsItsPrefsAndADuplicateIsRemoved
		// shows that PlayMainMenuMusic stays silent while this pref is off, so the music
		// assertions depend on this line.
		MyUtils.SetBool(MyConstants.KEY_SOUND, true);
		Engine.LoadFirstScene("MainMenu");
		// The persistent helpers are added after the scene load and before the first Step, so that
		// first step already runs with them present.
		World.Persistent();
		Engine.Step();
	}

	/// <summary>
	/// The handler is attached to onClick so that Engine.Click goes through the same listener path
	/// as a real press.
	/// </summary>
	static Button Btn(string name, Action onClick)
	{
		Button b = World.Obj(name).With<Button>();
		b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// Loading screens and logos start inactive here, so that later asserts on activeSelf show the
	/// scripts turned them on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject g = World.Obj(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Cumulative timeline after the click: at 1.05 s the fade is almost opaque and loading is
	/// shown, but ad 1 is not yet shown; by 3.05 s it is; at 7.85 s the menu scene is still active;
	/// by 8.05 s SelectionScreen is active.
	/// </summary>
	static void PlayLeadsToSelection(Button play, GameObject loading)
	{
		Engine.Click(play);
		Assert.True(SoundController._SC._BtnButtonTap.isPlaying);
		Assert.True(Exit.stopAtLoading);
		Engine.Run(1.05f);
		Assert.True(Fade._Fade.GetComponent<Image>().canvasRenderer.GetAlpha() > 0.95f);
		Assert.True(loading.activeSelf);
		Assert.DoesNotContain(1, ConsoliAds.Instance.shown);
		Engine.Run(2f);
		Assert.Contains(1, ConsoliAds.Instance.shown);
		Engine.Run(4.8f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Engine.Run(0.2f);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Both store links open only after a delay, between 0.2 s and 0.32 s after the clicks, and
	/// they open in click order. Privacy opens with no time run, and its index 2 relies on the two
	/// earlier URLs already being recorded.
	/// </summary>
	static void LinksOpen(Button rate, Button more, Button privacy)
	{
		Engine.Click(rate);
		Engine.Click(more);
		Engine.Run(0.2f);
		Assert.Empty(Engine.OpenedUrls);
		Engine.Run(0.12f);
		Assert.Equal(2, Engine.OpenedUrls.Count);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Engine.OpenedUrls[0]);
		Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Engine.OpenedUrls[1]);
		Engine.Click(privacy);
		Assert.EndsWith("/privacy.html", Engine.OpenedUrls[2]);
	}

	[Fact]
	public void MainMenuPlaysMusicShowsAdPulsesPlayAndPlayLoadsSelection()
	{
		MenuScene();
		GameObject play = World.Obj("Play");
		play.With<TweenScale>();
		GameObject loading = Hidden("LoadingScreen");
		MainMenuScript menu = World.Obj("MainMenuScript").With<MainMenuScript>(m => m.LoadingScreen = loading);
		// MainMenuScript keeps its Play object in a private field named "play", so it is set by
		// reflection before the first Step.
		typeof(MainMenuScript).GetField("play", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, play);
		Engine.Step();
		Assert.True(SoundController._SC._MainMenuBG.isPlaying);
		// Exactly one ad, index 0, is expected on the menu's first step, and music is already
		// playing.
		Assert.Equal(new[] { 0 }, ConsoliAds.Instance.shown);

		// Pulse timeline: the TweenScale added up front must be gone by 3.1 s. A new ping-pong
		// pulse that has grown the scale past 1.02 exists at 3.3 s, is removed by 3.7 s and is
		// back by 5.3 s.
		Engine.Run(3.1f);
		Assert.Null(play.GetComponent<TweenScale>());
		Engine.Run(0.2f);
		TweenScale pulse = play.GetComponent<TweenScale>();
		Assert.Equal(UITweener.Style.PingPong, pulse.style);
		Assert.True(play.transform.localScale.x > 1.02f);
		Engine.Run(0.4f);
		Assert.Null(play.GetComponent<TweenScale>());
		Engine.Run(1.6f);
		Assert.NotNull(play.GetComponent<TweenScale>());

		PlayLeadsToSelection(Btn("PlayButton", menu.PlayClicked), loading);
	}

	[Fact]
	public void MainMenuRateMoreAndPrivacyOpenTheirPages()
	{
		MenuScene();
		GameObject loading = Hidden("LoadingScreen");
		MainMenuScript menu = World.Obj("MainMenuScript").With<MainMenuScript>(m => m.LoadingScreen = loading);
		// These two handlers take one argument, which is passed as null here.
		Button rate = Btn("Rate", () => menu.RateClicked(null)), more = Btn("More", () => menu.MoreClicked(null));
		LinksOpen(rate, more, Btn("Privacy", menu.PrivacyClicked));
		Assert.True(SoundController._SC._BtnButtonTap.isPlaying);
	}

	[Fact]
	public void MenuCharacterStepsForwardAndBackAndAmbulanceLightsBlink()
	{
		World.Reset();
		Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		Image character = World.Obj("Character").With<Image>();
		// At speed 0.1 the character advances one frame per 0.1 s step.
		World.Obj("Anim").With<MainMenuCharacterAnim>(a => { a.character = character; a.sprites = frames; a.speed = 0.1f; });
		GameObject amb = World.Obj("Ambulance");
		Image red = World.Obj("Red", amb).With<Image>(), blue = World.Obj("Blue", amb).With<Image>();
		amb.With<AmbulanceScript>();

		int[] seen = new int[8];
		// Reads the frame index after each 0.1 s. The expected 1,2,3,3,2,1,1,2 shows the animation
		// turning around at each end, holding the end frame for two reads, and frame 0 never
		// appears in these eight reads.
		for (int i = 0; i < 8; i++) { Engine.Run(0.1f); seen[i] = Array.IndexOf(frames, character.sprite); }
		Assert.Equal(new[] { 1, 2, 3, 3, 2, 1, 1, 2 }, seen);

		// Each second from 0.12 s red lights up and goes out, then blue does.
		Engine.Run(0.06f);
		Assert.Equal(0f, red.canvasRenderer.GetAlpha(), 2);
		Assert.InRange(blue.canvasRenderer.GetAlpha(), 0.9f, 1f);
		Engine.Run(0.5f);
		Assert.InRange(red.canvasRenderer.GetAlpha(), 0.9f, 1f);
		Assert.Equal(0f, blue.canvasRenderer.GetAlpha(), 2);
	}

	[Fact]
	public void ManagerSlidesOptionsShowsBannerPlaysAndOpensPages()
	{
		MenuScene();
		GameObject[] opts = new GameObject[3];
		// Each option starts inside its own slot at local offset (6,0,0) and is expected to slide
		// to zero.
		for (int i = 0; i < 3; i++) opts[i] = World.Obj("Option" + i, World.Obj("Slot" + i), new Vector3(6, 0, 0));
		GameObject loading = Hidden("LoadingScreen");
		ManagerScript m = World.Obj("Manager").With<ManagerScript>(x => { x.options = opts; x.LoadingScreen = loading; });
		Engine.Step();
		// The first Step is expected to show the banner, record only ad 8 and start the main menu
		// music.
		Assert.True(ConsoliAds.Instance.bannerShown);
		Assert.Equal(new[] { 8 }, ConsoliAds.Instance.shown);
		Assert.True(SoundController._SC._MainMenuBG.isPlaying);
		// Options 1 and 2 arrive by 0.6 s, while option 0 is still at its start offset. Option 0
		// arrives by 1.6 s, so it slides in last.
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, opts[1].transform.localPosition);
		Assert.Equal(Vector3.zero, opts[2].transform.localPosition);
		Assert.Equal(new Vector3(6, 0, 0), opts[0].transform.localPosition);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, opts[0].transform.localPosition);

		LinksOpen(Btn("Rate", m.RateClicked), Btn("More", m.MoreClicked), Btn("Privacy", m.PrivacyClicked));
		PlayLeadsToSelection(Btn("Play", m.PlayClicked), loading);
	}

	/// <summary>
	/// Builds a settings button with home, music and rate children. home_offset and music_offset
	/// are the y positions these children slide to, -1.5 and -3. The listeners are hooked before
	/// the Step that starts the component.
	/// </summary>
	static SettingsButton Settings(out Button settingBtn, out Button musicBtn)
	{
		GameObject setting = World.Obj("Settings");
		settingBtn = setting.With<Button>();
		GameObject home = World.Obj("Home", setting), music = World.Obj("Music", setting);
		music.With<Image>();
		musicBtn = music.With<Button>();
		SettingsButton s = setting.With<SettingsButton>(x =>
		{
			x.setting = setting; x.home = home; x.music = music; x.rate = World.Obj("Rate", setting);
			x.musicOnLocation = "MusicOn"; x.musicOffLocation = "MusicOff";
			x.home_offset = -1.5f; x.music_offset = -3f;
		});
		settingBtn.onClick.AddListener(s.SettingButtonClick);
		musicBtn.onClick.AddListener(s.MusicBtnClick);
		Engine.Step();
		return s;
	}

	[Fact]
	public void SettingsOpensClosesTogglesMusicGoesHomeAndRates()
	{
		MenuScene();
		SoundController sc = SoundController._SC;
		sc.PlayMainMenuMusic();
		SettingsButton s = Settings(out Button setting, out Button music);
		Image musicImg = s.music.GetComponent<Image>();
		Assert.Equal("MusicOn", musicImg.sprite.name);

		// The first click plays the settings sound and blocks further clicks until some time
		// before 0.5 s.
		Engine.Click(setting);
		Assert.True(sc._settingsButtonClicked.isPlaying);
		Assert.False(setting.interactable);
		Engine.Run(0.5f);
		Assert.True(setting.interactable);
		// By 1.1 s the panel is fully open at the configured offsets. A second click closes it
		// again within 0.6 s.
		Engine.Run(0.6f);
		Assert.Equal(-1.5f, s.home.transform.localPosition.y, 3);
		Assert.Equal(-3f, s.music.transform.localPosition.y, 3);
		Engine.Click(setting);
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, s.home.transform.localPosition);
		Assert.Equal(Vector3.zero, s.music.transform.localPosition);

		// Turning music off swaps the sprite, stops both tracks and clears the sound pref. Turning
		// it back on in the menu restarts the main menu track.
		Engine.Click(music);
		Assert.Equal("MusicOff", musicImg.sprite.name);
		Assert.False(sc._MainMenuBG.isPlaying || sc._bgMusic.isPlaying);
		Assert.False(MyUtils.GetBool(MyConstants.KEY_SOUND));
		Engine.Click(music);
		Assert.Equal("MusicOn", musicImg.sprite.name);
		Assert.True(sc._MainMenuBG.isPlaying);

		Engine.Click(Btn("Rate", s.RateButtonClick));
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Engine.OpenedUrls[0]);
		// HomeButtonClick loads the scene named by its argument; the scene becomes active one Step
		// later.
		Engine.Click(Btn("Home", () => s.HomeButtonClick("Knee")));
		Engine.Step();
		Assert.Equal("Knee", SceneManager.GetActiveScene().name);

		// In a treatment the same button brings back the gameplay track.
		s = Settings(out setting, out music);
		// Two clicks leave music on again, this time in the Knee scene.
		Engine.Click(music);
		Engine.Click(music);
		Assert.True(sc._bgMusic.isPlaying);
		Assert.False(sc._MainMenuBG.isPlaying);
	}

	/// <summary>
	/// A click while the panel is still opening, at 0.2 s, must be ignored. The panel still ends
	/// open at -1.5 and the button becomes interactable again.
	/// </summary>
	[Fact]
	public void SecondSettingsClickWhileOpeningDoesNothing()
	{
		MenuScene();
		SettingsButton s = Settings(out Button setting, out Button music);
		Engine.Click(setting);
		Engine.Run(0.2f);
		Engine.Click(setting);
		Engine.Run(1f);
		Assert.Equal(-1.5f, s.home.transform.localPosition.y, 3);
		Assert.True(setting.interactable);
	}

	[Fact]
	public void SoundFollowsItsPrefsAndADuplicateIsRemoved()
	{
		World.Reset();
		Engine.LoadFirstScene("Splash");
		World.Persistent();
		Engine.Step();
		SoundController sc = SoundController._SC;
		// The pref was not set after Reset, so this call is expected to stay silent.
		sc.PlayMainMenuMusic();
		Assert.False(sc._MainMenuBG.isPlaying);
		MyUtils.SetBool(MyConstants.KEY_SOUND, true);
		sc.PlayMainMenuMusic();
		Assert.True(sc._MainMenuBG.isPlaying);
		// Starting gameplay music stops the main menu track, so only one of the two plays at a
		// time.
		sc.PlayBgMusic();
		Assert.True(sc._bgMusic.isPlaying && !sc._MainMenuBG.isPlaying);

		// The SFX switch gates the tap sound separately from the music pref.
		sc.DisableSFXsound();
		sc.PlayButtonTapSound();
		Assert.False(sc._BtnButtonTap.isPlaying);
		sc.EnableSFXsound();
		sc.PlayButtonTapSound();
		Assert.True(sc._BtnButtonTap.isPlaying);

		// Reloading Splash creates a second SoundController. After a Step the first one is still
		// the static instance, and the second compares equal to null, as destroyed Unity objects
		// do. Gameplay music keeps playing across the load.
		SceneManager.LoadScene("Splash");
		Engine.Step();
		SoundController again = World.Sound();
		Engine.Step();
		Assert.Same(sc, SoundController._SC);
		Assert.True(again == null);
		Assert.True(sc._bgMusic.isPlaying);
	}

	[Fact]
	public void LoadingBarStartsAfterOneSecondAndIsFullAboutFiveLater()
	{
		World.Reset();
		Image bar = World.Obj("Bar").With<Image>(b => b.fillAmount = 0);
		World.Obj("Loading").With<LoadingScreen>(l => l.bar = bar);
		Engine.Run(0.95f);
		Assert.Equal(0f, bar.fillAmount);
		Engine.Run(2.55f);
		Assert.InRange(bar.fillAmount, 0.45f, 0.55f);
		Engine.Run(2.6f);
		Assert.Equal(1f, bar.fillAmount);
	}

	[Fact]
	public void SplashAnimationPlaysItsIntroOnceThenShowsLogoAndLoopsTheAmbulance()
	{
		World.Reset();
		GameObject amb = World.Sprite("Ambulance", null, new Vector3(-4.69f, -1.56f, 0));
		Sprite front = amb.GetComponent<SpriteRenderer>().sprite, back = new Sprite();
		// Each door tween starts disabled with a 0.5 s move to (-1,0,0), so any movement is the
		// manager's doing.
		TweenPosition Door(string n) => World.Obj(n).With<TweenPosition>(t => { t.to = new Vector3(-1, 0, 0); t.duration = 0.5f; t.enabled = false; });
		TweenPosition left = Door("LeftDoor"), right = Door("RightDoor");
		GameObject character = World.Obj("Character", null, new Vector3(3.01f, -2.01f, 0));
		Animator walk = World.Obj("Body", character).With<Animator>(a => a.enabled = false);
		character.SetActive(false);
		GameObject heli = World.Obj("Helicopter"), logo = Hidden("Logo"), ui = Hidden("UI");
		World.Obj("SplashAnimation").With<SplashAnimationManager>(s =>
		{
			s.ambulance = amb; s.srOfAmbulance = amb.GetComponent<SpriteRenderer>(); s.frontAmbulance = front; s.backAmbulance = back;
			s.light1 = World.Sprite("Light1", amb); s.light2 = World.Sprite("Light2", amb);
			s.light3 = World.Sprite("Light3", amb); s.light4 = World.Sprite("Light4", amb);
			s._tweenLeftDoor = left; s._tweenRightDoor = right; s.character = character;
			s.helicopter = heli; s.helocopterShadow = World.Obj("Shadow"); s.logo = logo; s.ui = ui;
		});

		// At 6.6 s the ambulance has arrived and shows its back sprite, the left door is open and
		// the character is active. The walk animator is on by 6.8 s.
		Engine.Run(6.6f);
		Assert.Equal(new Vector3(3.93f, -1.66f, 0), amb.transform.localPosition);
		Assert.Same(back, amb.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new Vector3(-1, 0, 0), left.transform.localPosition);
		Assert.True(character.activeSelf);
		Engine.Run(0.2f);
		Assert.True(walk.enabled);
		// By 10.2 s the character is hidden at its end point and the right door is shut again.
		Engine.Run(3.4f);
		Assert.False(character.activeSelf);
		Assert.Equal(Vector3.zero, right.transform.localPosition);
		Assert.Equal(new Vector3(1.51f, -0.74f, 0), character.transform.localPosition);
		// The logo is still hidden at 18.3 s. By 18.5 s the logo and UI show, the helicopter has
		// stopped and the ambulance is reset to its start with the front sprite.
		Engine.Run(8.1f);
		Assert.False(logo.activeSelf);
		Engine.Run(0.2f);
		Assert.True(logo.activeSelf && ui.activeSelf);
		Assert.Equal(new Vector3(-1.81f, 1.36f, 0), heli.transform.localPosition);
		Assert.Equal(new Vector3(-4.69f, -1.56f, 0), amb.transform.localPosition);
		Assert.Same(front, amb.GetComponent<SpriteRenderer>().sprite);

		// By 23.1 s the ambulance has driven in again with its back sprite, while the helicopter
		// stays put. Only the ambulance loops, and the intro does not replay.
		Engine.Run(4.6f);
		Assert.Equal(new Vector3(3.93f, -1.66f, 0), amb.transform.localPosition);
		Assert.Same(back, amb.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new Vector3(-1.81f, 1.36f, 0), heli.transform.localPosition);
	}
}
