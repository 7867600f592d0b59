/*
 * Rebuilds the selection screen, the level select screen and gameplay endings by hand. It checks
 * the timed ambulance sequence, side bar, popups, rate prompt, ads and scene loads against saved
 * prefs. LoadSelection returns a Sel holding every object the assertions read. Played writes the
 * three prefs the selection screen reads, so it must run before LoadSelection. Gameplays maps
 * index n to a scene name, so playing popup 3 loads "Knee".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
	static readonly string[] Gameplays = { "Asthma", "Eye", "Head", "Knee", "Ribcage", "Stomach", "BloodCount", "Throat" };

	class Sel
	{
		public SelectionAnimation anim; public SelectionManager sm; public RatePopup rate;
		public GameObject ambulance, open, strecher, doors, sideBar, loading;
		/// <summary>
		/// One item and one popup for each entry of Gameplays.
		/// </summary>
		public GameObject[] items = new GameObject[8], popups = new GameObject[8];
	}

	static Button Btn(string name, GameObject parent, Action click)
	{
		Button b = World.Obj(name, parent).With<Button>();
		b.onClick.AddListener(click);
		return b;
	}
	/// <summary>
	/// Children are created Close first and Play second, so child 0 is Close and child 1 is Play.
	/// </summary>
	static Button Btn(GameObject g, int child) { return g.transform.GetChild(child).GetComponent<Button>(); }
	static GameObject Inactive(string name, GameObject parent)
	{
		GameObject g = World.Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	/// The SelectionScreen as its scene held it.
	static Sel LoadSelection()
	{
		World.Load("SelectionScreen");
		Sel s = new Sel();
		GameObject ui = World.Obj("Canvas");
		s.sm = World.Obj("SelectionManager").With<SelectionManager>(m => { m.Scenes = Gameplays; m.zoomPopups = s.popups; });
		s.sm.LoadingScreen = s.loading = Inactive("LoadingScreen", ui);
		s.loading.With<LoadingScreen>(l => l.bar = World.Obj("Bar", s.loading).With<Image>());
		for (int i = 0; i < 8; i++)
		{
			// The loop variable is copied because a C# for loop shares one variable across
			// iterations; without the copy, every lambda would see 8.
			int n = i;
			GameObject p = s.popups[i] = Inactive("ZoomPopup" + i, ui);
			// Popups start inactive at zero scale; an opened popup reaches 0.83.
			p.transform.localScale = Vector3.zero;
			Btn("Close", p, () => s.sm.ClosePopup(n));
			Btn("Play", p, () => s.sm.PlayClicked(n));
		}

		s.doors = World.Obj("Doors");
		// The doors start 2 apart. AssertAmbulanceIn expects them 6 apart once opened.
		World.Sprite("DoorLeft", s.doors, new Vector3(-1, 0, 0));
		World.Sprite("DoorRight", s.doors, new Vector3(1, 0, 0));
		// The ambulance waits off at x 12 and must drive in to x 0.
		s.ambulance = World.Obj("Ambulance", null, new Vector3(12, -1, 0)).With<SpriteRenderer>().gameObject;
		for (int i = 0; i < 2; i++)
			World.Obj("Wheel" + i, s.ambulance).With<TweenRotation>(t => { t.style = UITweener.Style.Loop; t.to = new Vector3(0, 0, -360); });
		World.Obj("Light", s.ambulance).With<SpriteRenderer>().enabled = false;
		(s.open = World.Obj("AmbulanceOpen", s.ambulance)).With<SpriteRenderer>().enabled = false;
		s.strecher = World.Sprite("Strecher", s.open, new Vector3(0, 0, -1));
		// The stretcher starts at zero scale with one hidden patient per gameplay; ShownPatient
		// reports which one is turned on.
		s.strecher.transform.localScale = Vector3.zero;
		s.strecher.With<SelectionPopupClicked>();
		for (int i = 0; i < 8; i++) Inactive("Patient" + i, s.strecher);

		// The side bar waits at -800 and its tween slides it to -560 in 0.5 s.
		s.sideBar = World.Obj("SideBar", ui, new Vector3(-800, 0, 0));
		s.sideBar.With<TweenPosition>(t => { t.from = new Vector3(-800, 0, 0); t.to = new Vector3(-560, 0, 0); t.duration = 0.5f; t.enabled = false; });
		for (int i = 0; i < 8; i++)
		{
			int n = i;
			s.items[i] = Inactive("Item" + i, s.sideBar);
			s.items[i].With<Image>();
			s.items[i].With<Button>().onClick.AddListener(() => s.sm.LoadSpecificGP(n));
		}
		// The rate popup is off-screen at y -1000; shown, it sits at 0.
		GameObject rate = World.Obj("RatePopup", ui, new Vector3(0, -1000, 0));
		s.rate = rate.With<RatePopup>();
		Btn("RateNow", rate, () => s.rate.RateNow());
		Btn("RateLater", rate, () => s.rate.RateLater());

		s.anim = World.Obj("SelectionAnimation").With<SelectionAnimation>(a =>
		{
			a.ambulance = s.ambulance; a.doors = s.doors; a.ambulance_open = s.open; a.strecher = s.strecher;
			a.sideBar = s.sideBar; a.sideBarItems = s.items;
			a.timerText = World.Obj("Timer", s.sideBar).With<TextMesh>();
			a.light1 = World.Obj("Light1").With<SpriteRenderer>();
			a.light2 = World.Obj("Light2").With<SpriteRenderer>();
			a.light2.enabled = false;
		});
		return s;
	}

	static void Played(int gameplayNo, bool all = false)
	{
		MyUtils.SetInt(MyConstants.GAMEPLAY_NO, gameplayNo);
		MyUtils.SetBool(MyConstants.IS_PLAYED_ONCE, true);
		MyUtils.SetBool(MyConstants.ALL_GP_PLAYED, all);
	}

	static int Shown(GameObject[] list) { return Array.FindAll(list, g => g.activeSelf).Length; }
	/// <summary>
	/// Returns the first active patient's index, or -1 when none is active.
	/// </summary>
	static int ShownPatient(Sel s)
	{
		for (int i = 0; i < 8; i++) if (s.strecher.transform.GetChild(i).gameObject.activeSelf) return i;
		return -1;
	}

	static void AssertAmbulanceIn(Sel s, int patient)
	{
		Assert.Equal(6, s.doors.transform.GetChild(1).localPosition.x - s.doors.transform.GetChild(0).localPosition.x, 3);
		Assert.Equal(0, s.ambulance.transform.localPosition.x, 3);
		Assert.False(s.ambulance.GetComponent<SpriteRenderer>().enabled);
		Assert.True(s.open.GetComponent<SpriteRenderer>().enabled);
		Assert.False(s.ambulance.transform.GetChild(0).GetComponent<TweenRotation>().enabled);
		Assert.Equal(patient, ShownPatient(s));
		Assert.Equal(Vector3.one, s.strecher.transform.localScale);
	}

	[Fact]
	public void AmbulanceBringsPatientFirstThenAfterTheCountdownThenAnyPatientOnceAllPlayed()
	{
		World.Reset();
		Sel s = LoadSelection();
		// First visit: no patient at 2.2 s. By 3.2 s the ambulance is in with patient 0, no items
		// are shown and the timer is blank.
		Engine.Run(2.2f);
		Assert.Equal(-1, ShownPatient(s));
		Engine.Run(1f);
		AssertAmbulanceIn(s, 0);
		Assert.Equal(0, Shown(s.items));
		Assert.Equal("", s.anim.timerText.text);

		// After Played(2), by 1.6 s two items including item 1 are shown, the side bar is at -560
		// and the countdown reads 59S.
		Played(2);
		s = LoadSelection();
		Engine.Run(1.6f);
		Assert.True(Shown(s.items) == 2 && s.items[1].activeSelf);
		Assert.Equal(-560, s.sideBar.transform.localPosition.x, 3);
		Assert.Equal("59S", s.anim.timerText.text);
		// At 59.8 s the timer reads 1S with the ambulance still waiting. At 60.2 s it reads NEXT
		// PATIENT. By 63.2 s items are disabled, the side bar is away and patient 2 has arrived.
		Engine.Run(58.2f);
		Assert.Equal("1S", s.anim.timerText.text);
		Assert.Equal(12, s.ambulance.transform.localPosition.x, 3);
		Engine.Run(0.4f);
		Assert.Equal("NEXT PATIENT", s.anim.timerText.text);
		Engine.Run(3f);
		Assert.False(s.items[0].GetComponent<Button>().enabled);
		Assert.Equal(-800, s.sideBar.transform.localPosition.x, 3);
		AssertAmbulanceIn(s, 2);
		// 3725 s is 1 h 2 min 5 s, and the seconds are dropped from the text.
		Assert.Equal("1M ", SelectionAnimation.SecToString(60));
		Assert.Equal("1H 2M", SelectionAnimation.SecToString(3725));

		// Once all are played, a random patient 0 to 7 is stored on the first Step, all eight
		// items show, and the ambulance brings that patient. Tapping the stretcher opens the
		// patient's popup.
		Played(8, true);
		s = LoadSelection();
		Engine.Step();
		int pick = MyUtils.GetInt(MyConstants.GAMEPLAY_NO);
		Assert.InRange(pick, 0, 7);
		Engine.Run(1.6f);
		Assert.Equal(8, Shown(s.items));
		Engine.Run(62f);
		AssertAmbulanceIn(s, pick);
		World.Tap(s.strecher);
		Engine.Run(0.6f);
		Assert.Equal(0.83f, s.popups[pick].transform.localScale.x, 3);
	}

	/// <summary>
	/// Looks for a TweenScale on child 1, the Play button.
	/// </summary>
	static bool Pulsing(GameObject popup) { return popup.transform.GetChild(1).GetComponent<TweenScale>() != null; }

	[Fact]
	public void PatientAndSideBarOpenTheirPopupsThatPulseUntilClosedAndPlayLoadsTheGameplay()
	{
		World.Reset();
		Played(3);
		Sel s = LoadSelection();
		Engine.Run(1.6f);
		// A side bar item opens its popup with a woosh within 0.5 s. Its Play button pulses at
		// 2.05 s and not at 2.55 s.
		Engine.Click(s.items[1].GetComponent<Button>());
		Engine.Run(0.5f);
		Assert.Equal(0.83f, s.popups[1].transform.localScale.x, 3);
		Assert.True(SoundController._SC._popupWoosh.isPlaying);
		Engine.Run(1.55f);
		Assert.True(Pulsing(s.popups[1]));
		Engine.Run(0.5f);
		Assert.False(Pulsing(s.popups[1]));
		Engine.Click(Btn(s.popups[1], 0));
		// After Close, no pulse appears in any of 150 frames.
		for (int i = 0; i < 150; i++) { Engine.Step(); Assert.False(Pulsing(s.popups[1])); }
		Assert.Equal(Vector3.zero, s.popups[1].transform.localScale);

		// Once the countdown ends, the stretcher opens popup 3, and it can be closed and reopened.
		Engine.Run(60f);
		for (int round = 0; round < 2; round++)
		{
			World.Tap(s.strecher);
			Engine.Run(2.1f);
			Assert.Equal(0.83f, s.popups[3].transform.localScale.x, 3);
			Assert.True(Pulsing(s.popups[3]));
			Engine.Click(Btn(s.popups[3], 0));
			Engine.Run(0.6f);
			Assert.Equal(Vector3.zero, s.popups[3].transform.localScale);
		}
		// Play: loading at 1.1 s, ad 2 at 3.1 s, the old scene still at 7.9 s, Knee by 8.1 s.
		Engine.Click(Btn(s.popups[3], 1));
		Engine.Run(1.1f);
		Assert.True(s.loading.activeSelf);
		Assert.Empty(ConsoliAds.Instance.shown);
		Engine.Run(2f);
		Assert.Equal(new[] { 2 }, ConsoliAds.Instance.shown);
		Engine.Run(4.8f);
		Assert.Equal("SelectionScreen", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Knee", Application.loadedLevelName);
	}

	static float Y(Sel s) { return s.rate.transform.localPosition.y; }

	[Fact]
	public void RatePopupShowsAfterAPlayUntilRatedAndRateLaterLetsItReturn()
	{
		World.Reset();
		Sel s = LoadSelection();
		// With no play yet, the rate popup never appears.
		Engine.Run(4f);
		Assert.Equal(-1000, Y(s), 3);

		Played(1);
		s = LoadSelection();
		Engine.Run(2.9f);
		Assert.Equal(-1000, Y(s), 3);
		// After a play it rises between 2.9 s and 3.8 s. Rate later (child 1) hides it without
		// opening a URL, and it returns on the next load.
		Engine.Run(0.9f);
		Assert.Equal(0, Y(s), 3);
		Engine.Click(Btn(s.rate.gameObject, 1));
		Engine.Run(0.8f);
		Assert.Equal(-1000, Y(s), 3);
		Assert.Empty(Engine.OpenedUrls);

		s = LoadSelection();
		Engine.Run(3.8f);
		Assert.Equal(0, Y(s), 3);
		// Rate now (child 0) opens one store URL. From then on the popup stays hidden.
		Engine.Click(Btn(s.rate.gameObject, 0));
		Engine.Run(0.8f);
		Assert.Equal(-1000, Y(s), 3);
		Assert.Single(Engine.OpenedUrls);
		Assert.Contains("play.google.com", Engine.OpenedUrls[0]);

		s = LoadSelection();
		Engine.Run(4f);
		Assert.Equal(-1000, Y(s), 3);
	}

	[Fact]
	public void LevelSelectHidesPlayedLocksOpensClosesPopupsAndLoadsTheChosenLevel()
	{
		World.Reset();
		MyUtils.SetBool(MyConstants.EYE_PLAYED, true);
		World.Load("LevelSelect");
		GameObject ui = World.Obj("Canvas");
		SelectManager m = World.Obj("SelectManager", ui).With<SelectManager>(x =>
		{
			x.bg = World.Obj("Bg", ui).With<Image>();
			x.LoadingScreen = Inactive("LoadingScreen", ui);
			x.sceneNames = new[] { "Asthma", "Eye" };
			x.popups = new GameObject[2];
		});
		LevelSelect[] levels = new LevelSelect[2];
		string[] prefs = { MyConstants.ASTHMA_PLAYED, MyConstants.EYE_PLAYED };
		for (int i = 0; i < 2; i++)
		{
			int n = i;
			m.popups[i] = World.Obj("Popup" + i, ui);
			m.popups[i].transform.localScale = Vector3.zero;
			Btn("Close", m.popups[i], () => m.ClosePopup());
			Btn("Play", m.popups[i], () => m.ChangeScene());
			GameObject level = World.Obj("Level" + i, ui);
			World.Obj("Lock", level);
			levels[i] = level.With<LevelSelect>(l => { l.prefCheck = prefs[n]; l._selectManager = m; });
			level.With<Button>().onClick.AddListener(() => levels[n].selectLevel(n));
		}
		Engine.Step();
		// Child 0 of each level is its Lock. With EYE_PLAYED set, only the Asthma lock stays
		// shown.
		Assert.True(levels[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(levels[1].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0, m.bg.canvasRenderer.GetAlpha());

		Engine.Click(levels[1].GetComponent<Button>());
		Engine.Run(0.6f);
		// Opening a level scales its popup to 0.8 and fades the backdrop in; Close scales it to
		// zero and disables the backdrop.
		Assert.Equal(0.8f, m.popups[1].transform.localScale.x, 3);
		Assert.True(m.bg.enabled);
		Assert.Equal(1, m.bg.canvasRenderer.GetAlpha(), 3);
		Engine.Click(Btn(m.popups[1], 0));
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, m.popups[1].transform.localScale);
		Assert.False(m.bg.enabled);

		Engine.Click(levels[0].GetComponent<Button>());
		// Play: loading at 1.2 s, ad 2 at 3.2 s, the current scene still at 8.0 s, Asthma at 8.2
		// s.
		Engine.Click(Btn(m.popups[0], 1));
		Engine.Run(1.2f);
		Assert.True(m.LoadingScreen.activeSelf);
		Engine.Run(2f);
		Assert.Equal(new[] { 2 }, ConsoliAds.Instance.shown);
		Engine.Run(4.8f);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Asthma", Application.loadedLevelName);
	}

	static GameObject LoadGameplayEnd(string scene)
	{
		World.Load(scene);
		World.Obj("FadeSP").With<SpriteRenderer>().gameObject.With<FadeSP>();
		GameObject done = World.Sprite("WellDone", null, new Vector3(2, 1, 0));
		done.With<WellDone>();
		Engine.Step();
		return done;
	}

	[Fact]
	public void WellDoneStoresTheGameplayAndGoesBackToSelectionWithTheSuccessAd()
	{
		World.Reset();
		// The WellDone tap in Asthma stores gameplay 1 and played-once, but not all-played. Ad 4
		// and the switch to SelectionScreen come between 1.05 s and 1.25 s.
		World.Tap(LoadGameplayEnd("Asthma"));
		Assert.Equal(1, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.True(MyUtils.GetBool(MyConstants.IS_PLAYED_ONCE));
		Assert.False(MyUtils.GetBool(MyConstants.ALL_GP_PLAYED));
		Engine.Run(1.05f);
		Assert.Empty(ConsoliAds.Instance.shown);
		Engine.Run(0.2f);
		Assert.Equal(new[] { 4 }, ConsoliAds.Instance.shown);
		Assert.Equal("SelectionScreen", Application.loadedLevelName);

		// Throat stores 8 and sets all-played.
		World.Tap(LoadGameplayEnd("Throat"));
		Assert.Equal(8, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.True(MyUtils.GetBool(MyConstants.ALL_GP_PLAYED));
		Engine.Run(1.3f);
		Assert.Equal("SelectionScreen", Application.loadedLevelName);
	}

	[Fact]
	public void SecondWellDoneTapDoesNothingMore()
	{
		World.Reset();
		GameObject done = LoadGameplayEnd("Eye");
		World.Tap(done);
		// GAMEPLAY_NO is cleared so that a second tap writing it again would show. The single ad 4
		// confirms the second tap started nothing.
		MyUtils.SetInt(MyConstants.GAMEPLAY_NO, 0);
		Engine.Run(0.5f);
		World.Tap(done);
		Assert.Equal(0, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Engine.Run(2f);
		Assert.Equal(new[] { 4 }, ConsoliAds.Instance.shown);
		Assert.Equal("SelectionScreen", Application.loadedLevelName);
	}
}
