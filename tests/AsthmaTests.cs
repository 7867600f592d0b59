/*
 * Builds levels out of stubbed engine objects and plays the Asthma level through them frame by
 * frame. Level sets up what every level shares: a GameManager with SwitchScene and ToolsManager,
 * FadeSP, the tray, the character and zoom views, and WellDone. Tool and Target add the draggable
 * tools and their drop spots, and Drop and Until advance the engine until the scripts reach the
 * awaited state. The test drops the sucker off target first, then drops the five tools in tm.tools
 * order while tool_no counts from 0 to 4.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AsthmaTests
{
	/// Steps frames until cond holds, failing after max seconds.
	internal static void Until(Func<bool> cond, float max = 15)
	{
		// The condition is checked before each step, so a condition that is already true returns
		// without stepping. t adds Engine.FrameTime per step, and the assert fails at the first
		// check after t reaches max simulated seconds.
		for (float t = 0; !cond(); t += Engine.FrameTime)
		{
			Assert.True(t < max, "timed out");
			Engine.Step();
		}
	}

	/// A tray tool as the scripts expect: sprite, box and Rigidbody2D, child 0 the held image (off;
	/// for a MoveTool with a box in movingCollider), off until ToolsManager brings it in.
	internal static GameObject Tool(GameObject tray, string name, bool mover = true, Action<MoveTool> wire = null)
	{
		GameObject t = World.Sprite(name, tray);
		t.AddComponent<Rigidbody2D>();
		GameObject held = mover ? World.Sprite(name + "_held", t) : Pic(name + "_held", t);
		held.SetActive(false);
		if (mover)
			t.With<MoveTool>(m =>
			{
				m.hints = new GameObject[0];
				// movingCollider takes the held image's Collider2D, so a mover's held child comes
				// from World.Sprite; Pic would add only a SpriteRenderer and leave this entry
				// null.
				m.movingCollider = new Collider2D[] { held.GetComponent<Collider2D>() };
				wire?.Invoke(m);
			});
		// The tool is switched off last, after its behaviours were added while it was active; Drop
		// later waits for it to be active again.
		t.SetActive(false);
		return t;
	}

	internal static GameObject Pic(string name, GameObject parent)
	{
		GameObject g = World.Obj(name, parent);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	/// The target a tool is dropped on, with a hint as child 0.
	internal static GameObject Target(string name, GameObject parent, float x, float y)
	{
		GameObject g = World.Sprite(name, parent, new Vector3(x, y, 0), true);
		World.Obj(name + "_hint", g);
		return g;
	}

	/// Waits until the tool may be picked, drags it onto the point, rests there and lets go.
	internal static void Drop(GameObject tool, Vector3 to)
	{
		// The tool counts as ready only once it is active and tagged MoveToolTag; if that does not
		// happen within 15 simulated seconds, Until fails with "timed out".
		Until(() => tool.activeInHierarchy && tool.tag == "MoveToolTag");
		World.Drag(tool, to, false);
		// The 0.2 s rest keeps the tool over the point for some frames before the release.
		Engine.Run(0.2f);
		Engine.Release();
	}

	/// Shared level frame: manager with SwitchScene, FadeSP, tray, character and zoom views, WellDone.
	internal static ToolsManager Level(string scene, string nextPref, out GameObject tray, out GameObject chr, out GameObject zoom, out GameObject wellDone)
	{
		World.Reset();
		World.Load(scene);
		GameObject c = World.Obj("CharacterScene"), z = World.Obj("ZoomScene");
		// The zoom view starts inactive; the tap on the hand must later bring it in and switch the
		// character view off.
		z.SetActive(false);
		World.Obj("FadeSP").AddComponent<SpriteRenderer>().gameObject.With<FadeSP>();
		tray = World.Obj("bottom_tray", World.Obj("TrayParent", null, new Vector3(0, -3.5f, 0)));
		tray.AddComponent<SpriteRenderer>().enabled = false;
		// WellDone starts at y 10, out of view; after the last tool the test expects its local y
		// to come to 0 (within 0.01).
		GameObject t = tray, w = wellDone = World.Sprite("WellDone", null, new Vector3(0, 10, -1));
		wellDone.With<WellDone>();
		chr = c; zoom = z;
		GameObject m = World.Obj("GameManager");
		m.With<SwitchScene>(s => { s.CharaterScene = c; s.ZoomScene = z; });
		return m.With<ToolsManager>(tm =>
		{
			tm.bottom_tray = t; tm.WellDone = w; tm.nextGameplayPref = nextPref;
			tm.FinishParticles = World.Obj("FinishParticles").AddComponent<ParticleSystem>();
		});
	}

	/// Taps WellDone and checks the unlock, the success ad and the way to the selection screen.
	internal static void TapWellDone(GameObject wellDone, int gameplayNo)
	{
		World.Tap(wellDone);
		// The checks come after 1.3 s of simulated frames, not on the frame of the tap.
		Engine.Run(1.3f);
		Assert.Equal(gameplayNo, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.Contains(4, ConsoliAds.Instance.shown);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AsthmaPlaysFromTapToWellDoneAndAToolDroppedAwayGoesBack()
	{
		// EYE_PLAYED is passed as the next gameplay pref; the test later waits for that pref to
		// turn true as the sign that the last tool has finished.
		ToolsManager tm = Level("Asthma", MyConstants.EYE_PLAYED, out GameObject tray, out GameObject chr, out GameObject zoom, out GameObject wellDone);
		GameObject hand = World.Sprite("hand", chr, new Vector3(5, 3, 0));
		hand.With<Blood_TapHand>();
		World.Obj("hand_hint", hand);
		CharEye_SP eye = Pic("eye", chr).With<CharEye_SP>(e => e.eyesLocation = "Asthma/eye");
		// The oxygen and inhaler targets sit in the character view, and the sucker, dryer and
		// spray targets sit in the zoom view. This matches the view that is active when each tool
		// is due.
		GameObject oxygenAt = Target("OxygenCollider", chr, -3, 1), inhalerAt = Target("AsthmaCollider", chr, 3, 1);
		GameObject suckerAt = Target("SuckerCollider", zoom, -3, 1), dryerAt = Target("DryerCollider", zoom, 0, 2);
		GameObject sprayAt = Target("SprayCollider", zoom, 3, 2);
		GameObject hint = World.Obj("hint", zoom);
		ParticleSystem dryerFx = World.Obj("dryerFx").AddComponent<ParticleSystem>();
		ParticleSystem oxygenFx = World.Obj("oxygenFx").AddComponent<ParticleSystem>();

		GameObject sucker = Tool(tray, "sucker");
		sucker.AddComponent<TweenRotation>().enabled = false;
		sucker.With<Asthma_Sucker>(s =>
		{
			s.nerve1 = Pic("nerve1", zoom); s.nerve2 = Pic("nerve2", zoom); s.nerve3 = Pic("nerve3", zoom);
			s.bulge = World.Obj("bulge", zoom); s.hint = hint;
		});
		GameObject dryer = Tool(tray, "dryer");
		dryer.With<Asthma_Dryer>(d => { d.dryerParticle = dryerFx; d.hint = hint; });
		GameObject sprayTool = Tool(tray, "sprayTool");
		// The spray button is a child of the sprayTool's held image (child 0), and its pressed
		// image starts off; after the drop the test finds the button under sprayAt.
		GameObject spray = World.Sprite("spray", sprayTool.transform.GetChild(0).gameObject);
		World.Obj("spray_pressed", spray).SetActive(false);
		spray.With<Asthma_SprayPress>(p => p.SprayParticle = World.Obj("sprayFx").AddComponent<ParticleSystem>());
		sprayTool.With<Asthma_Spray>(s => s.hint = hint);
		GameObject oxygen = Tool(tray, "oxygen", true, m => m.isSwitchScene = true);
		oxygen.With<Asthma_Oxygen>(o => o.oxygenParticles = oxygenFx);
		GameObject inhaler = Tool(tray, "inhaler", true, m => m.isLastTool = true);
		inhaler.With<Asthma_Inhaler>(i => i.medicine = World.Obj("medicine", inhaler.transform.GetChild(0).gameObject));
		// This order sets the steps: tool_no is 0 while the sucker is due and 4 while the inhaler
		// is due, as the Until checks after each drop show.
		tm.tools = new[] { sucker, dryer, sprayTool, oxygen, inhaler };
		Engine.Step();

		World.Tap(hand);
		// The tap on the hand switches to the zoom view, where the first three targets are.
		Until(() => zoom.activeSelf && !chr.activeSelf);

		// Dropped away from its target: back to the tray, step still to do.
		Drop(sucker, new Vector3(5, 0, 0));
		// After half a second the sucker must be back at the tray origin (within 0.01). Its held
		// image must be off, its target's collider still enabled and tool_no still 0.
		Engine.Run(0.5f);
		Assert.Equal(tray.transform, sucker.transform.parent);
		Assert.True(Vector3.Distance(Vector3.zero, sucker.transform.localPosition) < 0.01f);
		Assert.False(sucker.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(suckerAt.GetComponent<Collider2D>().enabled);
		Assert.Equal(0, tm.tool_no);

		// A drop on target parents the tool to that target at once. When the step ends, tool_no is
		// 1, the target's collider is off and the sucker is back in the tray.
		Drop(sucker, suckerAt.transform.position);
		Assert.Equal(suckerAt.transform, sucker.transform.parent);
		Until(() => tm.tool_no == 1);
		Assert.False(suckerAt.GetComponent<Collider2D>().enabled);
		Assert.Equal(tray.transform, sucker.transform.parent);

		Drop(dryer, dryerAt.transform.position);
		Assert.True(dryerFx.isPlaying);
		Until(() => tm.tool_no == 2);

		Drop(sprayTool, sprayAt.transform.position);
		Assert.Equal(sprayAt.transform, spray.transform.parent);
		// Three taps on the spray, each after 0.6 s of frames, complete its step.
		for (int i = 0; i < 3; i++) { Engine.Run(0.6f); World.Tap(spray); }
		Until(() => tm.tool_no == 3);
		// Once the spray step is done, the view goes back to the character.
		Until(() => chr.activeSelf && !zoom.activeSelf);

		Drop(oxygen, oxygenAt.transform.position);
		Assert.True(oxygenFx.isPlaying);
		Until(() => tm.tool_no == 4);
		// After the oxygen step its particles have stopped, and the eye is shown with no
		// eyeCloseAnimation invoke pending.
		Assert.False(oxygenFx.isPlaying);
		Assert.False(eye.IsInvoking("eyeCloseAnimation"));
		Assert.True(eye.GetComponent<SpriteRenderer>().enabled);

		Drop(inhaler, inhalerAt.transform.position);
		Until(() => MyUtils.GetBool(MyConstants.EYE_PLAYED));
		// Once EYE_PLAYED is set, 1.1 s more lets WellDone come down and the good-job sound start.
		Engine.Run(1.1f);
		Assert.True(Math.Abs(wellDone.transform.localPosition.y) < 0.01f);
		Assert.True(SoundController._SC._goodJob.isPlaying);

		TapWellDone(wellDone, 1);
		// Finishing the level also sets IS_PLAYED_ONCE.
		Assert.True(MyUtils.GetBool(MyConstants.IS_PLAYED_ONCE));
	}
}
