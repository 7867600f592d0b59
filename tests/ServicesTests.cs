/*
 * Drives game components through a scripted engine and world builder, and checks what each one
 * reaches: ad placements, an SDK example's store, ad and game-service calls, language picking,
 * button activation, power-up pickup, sprite scaling, anchoring and pointer following. Each test
 * starts from World.Reset, builds objects with World.Obj or World.Sprite plus With, and then
 * advances time with Engine.Step, Engine.Run or input calls before asserting. Several checks read
 * static recorders such as ConsoliAds.Instance.shown, ConsoliGSSUtills.calls and
 * MyConstants.RESIZE_DIFF, so what they hold depends on earlier steps in the same test.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void AdsControllerSurvivesLoadsAndReachesEachPlacement()
	{
		World.Reset();
		Engine.LoadFirstScene("Splash");
		World.Persistent();
		Engine.Step();
		AdsController ads = AdsController._ads;
		Assert.NotNull(ads);
		SceneManager.LoadScene("MainMenu");
		Engine.Step();
		// Assert.Same shows that the controller left in the static _ads after the Splash step is
		// the very instance still there after MainMenu loads, not a replacement.
		Assert.Same(ads, AdsController._ads);
		Assert.True(ads != null);

		// Each placement records one index in ConsoliAds.Instance.shown in call order, from main
		// menu as 0 to banner as 8; index 4, the success placement, is what the level tests look
		// for later.
		ads.SHOW_MAINMENU_AD(); ads.SHOW_LOADING_1_AD(); ads.SHOW_LOADING_2_AD(); ads.SHOW_ON_PAUSE_AD();
		ads.SHOW_ON_SUCCESS(); ads.SHOW_ON_FAIL(); ads.SHOW_REWARDED(); ads.SHOW_ON_EXIT(); ads.SHOW_BANNER();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, ConsoliAds.Instance.shown);
		Assert.True(ConsoliAds.Instance.bannerShown);
		ads.HIDE_BANNER();
		Assert.False(ConsoliAds.Instance.bannerShown);
	}

	[Fact]
	public void SdkExampleReachesStoreAdsAndGameServices()
	{
		World.Reset();
		// Both recorders are static lists, so they are cleared first; otherwise entries from
		// earlier tests would break the exact-sequence checks below.
		ConsoliGSSUtills.calls.Clear();
		GooglePlayCenterWrapper.requests.Clear();
		exampleScript ex = World.Obj("Example").With<exampleScript>();
		Engine.Step();
		// Console output is captured to check the purchase and reward messages, and the finally
		// restores the real writer even if a call throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			ex.purchaseIAppItem();
			ex.showBanner(); ex.hideBanner(); ex.showExitAd(); ex.showRewardedVideo();
			ex.showPauseAd(); ex.showGamePlayAd(); ex.showMainMenu();
			ex.logEvent(); ex.sendFeedbackEmail(); ex.rateApp(); ex.showAcievements(); ex.showLeaderboard();
		}
		finally { Console.SetOut(console); }

		Assert.Contains("Purchase Cancelled with SKU::com.gss.", log.ToString());
		// purchaseSuccess is private, so it is read by reflection, and it must stay false because
		// the purchase reports as cancelled.
		Assert.False((bool)typeof(exampleScript).GetField("purchaseSuccess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ex));
		Assert.Contains("User shall be reawarded", log.ToString());
		// The pause, gameplay and main-menu ads map to showAd 3, 2 and 1, and showExitAd also logs
		// its screen; achievements and leaderboard go to the Google Play wrapper instead, the
		// leaderboard entry with a trailing space.
		Assert.Equal(new[] { "showBanner", "hideBanner", "showExitAd", "logScreen showExitAd", "showRewardedVideo",
			"showAd 3", "showAd 2", "showAd 1", "logScreen testScene", "sendFeedbackEmail", "openRateApp" }, ConsoliGSSUtills.calls);
		Assert.Equal(new[] { "achievements", "leaderboard " }, GooglePlayCenterWrapper.requests);
	}

	[Fact]
	public void LanguageListShowsKnownLanguagesAndPickingOneSetsIt()
	{
		World.Reset();
		Localization.LoadCSV("KEY,English,French\nPLAY,Play,Jouer\n");
		GameObject g = World.Obj("Language");
		UIPopupList list = g.With<UIPopupList>(l => l.items.Add("Placeholder"));
		g.With<LanguageSelection>();
		Engine.Step();
		// The language columns of the CSV header that follow KEY replace the placeholder item, and
		// the first one, English, is selected.
		Assert.Equal(new[] { "English", "French" }, list.items);
		Assert.Equal("English", list.value);

		list.value = "French";
		Assert.Equal("French", Localization.language);
	}

	[Fact]
	public void ButtonActivateSetsItsTargetPerStateAndIgnoresNoTarget()
	{
		World.Reset();
		GameObject panel = World.Obj("Panel");
		// The three buttons sit 3 units apart so that each tap hits only its own sprite; close has
		// state false, and open keeps the default.
		UIButtonActivate close = World.Sprite("Close", null, new Vector3(-3, 0, 0)).With<UIButtonActivate>(b => { b.target = panel; b.state = false; });
		UIButtonActivate open = World.Sprite("Open", null, new Vector3(0, 0, 0)).With<UIButtonActivate>(b => b.target = panel);
		GameObject none = World.Sprite("None", null, new Vector3(3, 0, 0));
		none.With<UIButtonActivate>(b => b.target = null);

		World.Tap(close.gameObject);
		Assert.False(panel.activeSelf);
		// A second tap on close leaves the panel off, so the button sets its target's active state
		// rather than toggling it.
		World.Tap(close.gameObject);
		Assert.False(panel.activeSelf);
		World.Tap(none);
		Assert.False(panel.activeSelf);
		World.Tap(open.gameObject);
		Assert.True(panel.activeSelf);
	}

	/// <summary>
	/// The root holds CustomizablePowerUp with the pick-up sound, and a trigger child holds
	/// TakeablePowerUp; the test later expects the root to be destroyed when the player touches it.
	/// </summary>
	static GameObject PowerUp(string name, AudioClip sound, Vector3 at)
	{
		GameObject p = World.Obj(name, null, at);
		p.With<CustomizablePowerUp>(c => c.pickUpSound = sound);
		World.Obj("Pickup", p).With<BoxCollider>(c => c.isTrigger = true);
		p.transform.GetChild(0).gameObject.With<TakeablePowerUp>();
		return p;
	}

	[Fact]
	public void PlayerTakesPowerUpsAndOthersDoNot()
	{
		World.Reset();
		PowerUpManager manager = World.Obj("PowerUpManager").With<PowerUpManager>();
		AudioClip chime = new AudioClip();
		GameObject loud = PowerUp("Shield", chime, new Vector3(0, 0, 0)), quiet = PowerUp("Boost", null, new Vector3(5, 0, 0));
		GameObject ball = World.Obj("Ball", null, new Vector3(0, 3, 0)), player = World.Obj("Player", null, new Vector3(0, -3, 0));
		ball.With<BoxCollider>();
		player.With<BoxCollider>();
		player.tag = "Player";
		Engine.Step();

		// The untagged ball overlaps the power-up for 0.1 s without taking it, so only the
		// Player-tagged object collects it.
		ball.transform.position = Vector3.zero;
		Engine.Run(0.1f);
		Assert.True(loud != null);
		Assert.Empty(manager.powerUps);

		player.transform.position = Vector3.zero;
		Engine.Step();
		// Destroyed Unity objects compare equal to null, which is how the test sees that the
		// power-up was taken.
		Assert.True(loud == null);
		Assert.Equal(new[] { chime }, AudioSource.clipsPlayedAtPoint);
		player.transform.position = new Vector3(5, 0, 0);
		Engine.Step();
		// Boost has no sound, so it is still collected, making two entries in powerUps, but no
		// clip is added.
		Assert.True(quiet == null);
		Assert.Equal(2, manager.powerUps.Count);
		Assert.Single(AudioSource.clipsPlayedAtPoint);
	}

	[Fact]
	public void ScalersFitTheSpriteToTheViewAndStoreTheResizeDiff()
	{
		World.Reset();
		GameObject bg = World.Obj("Bg");
		bg.With<SpriteRenderer>(r => r.sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(2, 4, 0)) });
		bg.With<BgScaleToScreenSize>();
		GameObject wide = World.Obj("Patient");
		wide.With<SpriteRenderer>(r => r.sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(8, 2, 0)) });
		wide.With<ScaleWidthToScreenWidth>();
		Engine.Step();
		// On a 1280x720 screen with a view 10 units high, the view is about 17.78 wide: the 2x4
		// background scales to 8.89 by 2.5, the 8-wide sprite's y scale to 2.22, and RESIZE_DIFF
		// becomes 1 - 2.22 = -1.22.
		float viewWidth = 10f * 1280 / 720;
		Assert.Equal(new Vector3(viewWidth / 2, 2.5f, 1), bg.transform.localScale);
		Assert.Equal(viewWidth / 8, wide.transform.localScale.y, 4);
		Assert.Equal(1 - viewWidth / 8, MyConstants.RESIZE_DIFF, 4);

		Engine.SetScreen(1024, 768);
		// R rescales for 1024x768: the view is 13.33 wide, so the background's x scale becomes
		// 6.67 and RESIZE_DIFF becomes -0.67.
		Engine.TapKey(KeyCode.R);
		Assert.Equal(new Vector3(10f * 1024 / 768 / 2, 2.5f, 1), bg.transform.localScale);
		Assert.Equal(1 - 10f * 1024 / 768 / 8, MyConstants.RESIZE_DIFF, 4);
	}

	[Fact]
	public void AnchorsPlaceObjectsAtTheirViewPointsAgainOnR()
	{
		Camera cam = World.Reset();
		Array points = Enum.GetValues(typeof(MySetAnchor.MyAnchorPoint));
		// This list must follow the enum's declared order, because anchor i is checked against
		// viewport[i].
		Vector2[] viewport = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(0.5f, 0),
			new Vector2(0.5f, 1), new Vector2(0, 0.5f), new Vector2(1, 0.5f), new Vector2(0.5f, 0.5f) };
		MySetAnchor[] anchors = new MySetAnchor[points.Length];
		for (int i = 0; i < anchors.Length; i++)
			anchors[i] = World.Obj(points.GetValue(i).ToString()).With<MySetAnchor>(a => a._MyAnchorPoint = (MySetAnchor.MyAnchorPoint)points.GetValue(i));
		Engine.Step();
		// With the camera at the origin, viewport (vx, vy) maps to ((2vx-1)*5*1280/720,
		// (2vy-1)*5), so (1, 1) gives (8.89, 5).
		for (int i = 0; i < anchors.Length; i++)
			Assert.Equal(new Vector3((viewport[i].x * 2 - 1) * 5 * 1280 / 720, (viewport[i].y * 2 - 1) * 5, 0), anchors[i].transform.position);

		// After the camera moves to (2, 1), R re-anchors the objects: the top-right point lands at
		// (10.89, 6) and the centre at (2, 1).
		cam.transform.position = new Vector3(2, 1, -10);
		Engine.TapKey(KeyCode.R);
		Assert.Equal(new Vector3(2 + 5f * 1280 / 720, 6, 0), anchors[3].transform.position);
		Assert.Equal(new Vector3(2, 1, 0), anchors[8].transform.position);
	}

	[Fact]
	public void LookAtMouseEasesTowardsThePointerWithinMaxDistance()
	{
		Camera cam = World.Reset();
		LookAtMouse near = World.Obj("Eye").With<LookAtMouse>(l => l.mainCamera = cam);
		LookAtMouse capped = World.Obj("Pupil").With<LookAtMouse>(l => { l.mainCamera = cam; l.maxDistance = 0.5f; });
		Vector2 screen = World.ScreenOf(new Vector3(2, 1, 0));
		Engine.Move(screen);
		Vector3 pointer = cam.ScreenPointToRay(screen).origin;
		// One frame after the move, the eye has covered a tenth of the way from the origin to the
		// pointer.
		Assert.Equal(pointer * 0.1f, near.transform.position);
		Engine.Run(4f);
		Assert.Equal(pointer, near.transform.position);
		// maxDistance 0.5 stops the pupil half a unit from the origin, in the pointer's direction.
		Assert.Equal(0.5f, capped.transform.position.magnitude, 3);
		Assert.True(capped.transform.position.x > 0 && capped.transform.position.y > 0);
	}
}
