/*
 * Plays a whole ribcage surgery, step by step, against a hand-built copy of its scene: the
 * character view, the zoomed ribs view, the tray tools and ToolsManager_2. Progress is asserted
 * after each tool. Helpers build images and trigger boxes, fill any public GameObject field still
 * null with a hidden image, and register each tray tool in the tools list, whose order becomes
 * ToolsManager_2.tools. Drag handlers are invoked by reflection between engine pointer moves, so
 * scripts that read the pointer see matching input. The fields tray, hints and tools are shared by
 * the helpers and must be set before Tool or Hints runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using GO = UnityEngine.GameObject;

public class RibcageTests
{
	GO tray, hints;
	/// <summary>
	/// Add order is the tool order handed to the manager: knife 0, forceps 1, stick 2, grinder 3,
	/// tweezer 4, screw 5, drill 6, clip 7, stick again 8, tube 9, shock 10, medicine 11, cotton
	/// 12, marker 13, needle 14, bandage 15.
	/// </summary>
	List<GO> tools = new List<GO>();

	static GO Img(string n, GO p, bool on = true, float x = 0, float y = 0)
	{
		GO g = World.Obj(n, p, new Vector3(x, y));
		g.AddComponent<Image>();
		// Active state is set last, after the Image is added, so a hidden object still carries its
		// component.
		g.SetActive(on);
		return g;
	}
	static Image Im(GO g) { return g.GetComponent<Image>(); }

	/// A trigger box named as the scripts match it; of two children the first starts hidden.
	static GO Spot(string n, GO p, float x, float y, int kids = 0, string tag = "Untagged")
	{
		GO g = Img(n, p, true, x, y);
		g.AddComponent<BoxCollider2D>().isTrigger = true;
		g.tag = tag;
		// With one child, that child is shown because kids < 2. With two children, child 0 starts
		// hidden and child 1 shown.
		for (int i = 0; i < kids; i++) Img(n + i, g, i > 0 || kids < 2);
		return g;
	}

	/// Each hint left unwired: an inactive image.
	void Hints(MonoBehaviour b)
	{
		// GetFields with no flags returns only public fields. Fields that are already wired are
		// skipped, so wiring must happen before Hints. Fields of other types stay null.
		foreach (var f in b.GetType().GetFields())
			if (f.GetValue(b) != null) continue;
			else if (f.FieldType == typeof(GO)) f.SetValue(b, Img(f.Name, hints, false));
			else if (f.FieldType == typeof(GO[])) f.SetValue(b, new[] { Img(f.Name, hints, false) });
	}

	/// A tray tool: image and box; child 0 its drag sprite.
	T Tool<T>(Action<T> wire = null, string inner = "inner") where T : MonoBehaviour
	{
		// The tool's child 0, "drag", starts hidden with a disabled TweenScale and holds a hidden
		// inner child named by inner, such as "cutter" or "tweezer_closed".
		GO g = Img(typeof(T).Name, tray), m = Img("drag", g, false);
		g.AddComponent<RectTransform>();
		g.AddComponent<BoxCollider2D>();
		m.AddComponent<TweenScale>().enabled = false;
		Img(inner, m, false);
		T t = g.AddComponent<T>();
		// Wiring runs before Hints so wired fields are kept. The tool is deactivated only after
		// all components are added, leaving the manager to activate it in turn.
		wire?.Invoke(t);
		Hints(t);
		tools.Add(g);
		g.SetActive(false);
		return t;
	}

	/// <summary>
	/// Invokes a public parameterless method by name. A misspelled name makes GetMethod return
	/// null, so Invoke throws.
	/// </summary>
	static void Call(object b, string m) { b.GetType().GetMethod(m).Invoke(b, null); }
	static Vector2 Scr(GO g) { return World.ScreenOf(g.transform.position); }

	/// Presses on the tool; the scene's event trigger calls BeginDrag, Drag and EndDrag as it moves.
	static void DragTo(MonoBehaviour tool, GO to, float wait)
	{
		Engine.Press(Scr(tool.gameObject));
		Call(tool, "BeginDrag");
		Engine.Move(Scr(to));
		Call(tool, "Drag");
		Engine.Step();
		Call(tool, "EndDrag");
		Engine.Release();
		Engine.Run(wait);
	}

	/// Drags rightwards over a placed tool, the trigger calling its drag method on each move.
	static void Stroke(MonoBehaviour b, string m, Func<bool> done, float wait)
	{
		// Starts at the screen point of the world origin and moves one pixel right per call, at
		// most 299 moves. It stops as soon as done() is true, so a stroke that never completes
		// shows up in the assertions after it.
		Vector2 p = World.ScreenOf(Vector3.zero);
		Engine.Press(p);
		for (int i = 1; i < 300 && !done(); i++) { Engine.Move(p + new Vector2(i, 0)); Call(b, m); }
		Engine.Release();
		Engine.Run(wait);
	}

	[Fact]
	public void PlaysFromUndressingToWellDoneAndSelectionScreen()
	{
		World.Reset();
		World.Load("Ribcage");
		// The hints holder must exist before the first Hints call parents images to it.
		hints = World.Obj("Hints");

		// Character view: undressing frames, eyes, wound and the targets on the chest.
		GO chr = World.Obj("Char"), naked = Img("naked", chr, false), body = Img("Character", chr);
		GO[] pix = new GO[5], stitches = new GO[4];
		for (int i = 0; i < 5; i++) pix[i] = Img("pixelated" + i, chr, false);
		body.tag = "Player";
		var getNaked = body.With<CharacterGetNaked>(c => { c.pixelated = pix; c.naked = naked; c.hand_hint = Img("hand", chr); });
		var eye = Img("Eye", chr).With<CharEye_Can>(e => e.eyesLocation = "eyes_");
		Image wound = Im(Img("openwound", chr)), guide = Im(Img("guide", chr)), cut = Im(Img("cut", Img("cutGroup", chr))), line = Im(Img("line", chr));
		// Cut and marker line start empty. Their strokes must fill them to 1.
		cut.fillAmount = line.fillAmount = 0;
		GO knifeColl = Spot("KnifeCollider", chr, -6, 2), markColl = Spot("MarkerCollider", chr, -6, -1);
		GO fTop = Spot("forcepColl_top", chr, -3, 3, 1), fBottom = Spot("forcepColl_bottom", chr, -3, 1, 1);
		GO tubeColl = Spot("TubeCollider", chr, 6, 3), shockColl = Spot("ShockCollider", chr, 6, 1);
		GO medColl = Spot("MedicineCollider", chr, 6, -1), stain = Spot("medicine", medColl, 0, 0);
		// The medicine stain starts at 0.2 scale; the medicine step is expected to grow it to 1.
		stain.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		for (int i = 0; i < 4; i++) stitches[i] = Spot("stitch" + i, chr, 2 * i - 7, -2.5f, 2, "NeedleColliderTag");
		GO bandColls = World.Obj("BandageColliders", chr), bandColl = Spot("bandageColl", bandColls, 3, -2, 1, "BandageColliderTag");
		Img("hint", bandColl);
		// Bandage targets stay hidden until the four stitches are done.
		bandColls.SetActive(false);

		// Zoomed ribs: tissues, bone, screw spots (screw, drill spot, hint), the mask the clip target joins.
		GO zoomBg = Img("zoom_bg", null, false), zoom = World.Obj("zoom_rib"), backColls = World.Obj("tissueBackColls", zoom);
		GO tUp = Img("tissue_upper", zoom, true, -2, 4), tLow = Img("tissue_lower", zoom, true, 2, 4);
		GO tcTop = Spot("tissueColl_top", zoom, -6, 3), tcBottom = Spot("tissueColl_bottom", zoom, 6, 3);
		GO tbTop = Spot("tissueBack_top", backColls, -6, -3, 1), tbBottom = Spot("tissueBack_bottom", backColls, 6, -3, 1);
		GO gLeft = Spot("grinderColl_left", zoom, -3, 3, 1), gRight = Spot("grinderColl_right", zoom, 3, 3, 1);
		GO tweezColl = Spot("TweezerCollider", zoom, 0, 3), bone = Img("bone", zoom, true, 0, 3);
		GO[] screws = new GO[2], drills = new GO[2];
		string[] side = { "_left", "_right" };
		for (int i = 0; i < 2; i++)
		{
			screws[i] = Spot("screwColl" + side[i], zoom, 6 * i - 3, 0, 2);
			// The screw's first child has its rotation tween disabled. The drill spot is moved to
			// sibling index 1, pushing the screw spot's shown child to index 2.
			screws[i].transform.GetChild(0).gameObject.With<TweenRotation>().enabled = false;
			drills[i] = Spot("drillColl" + side[i], screws[i], 0, 0, 1);
			drills[i].transform.SetSiblingIndex(1);
		}
		// The clip target is expected to be reparented under mask once both drills are done.
		GO mask = World.Obj("mask", zoom, new Vector3(0, -6)), clipHolder = World.Obj("clipHolder", null, new Vector3(0, -2));
		GO clipColl = Spot("ClipCollider", clipHolder, 0, 0, 2), handTray = Spot("hand_tray", null, 12, -1);
		backColls.SetActive(false);
		clipHolder.SetActive(false);
		zoom.SetActive(false);
		// The tween is disabled until used; when enabled, it slides the hand tray from x 12 to x
		// 7.
		handTray.With<TweenPosition>(t => { t.enabled = false; t.from = new Vector3(12, -1); t.to = new Vector3(7, -1); });
		Hints(World.Obj("SurgeryManager").With<RibSugery_Manager>(s => { s.myChar = chr; s.zoom_bg = zoomBg; s.zoom_knee = zoom; }));

		// The tray's tools in the order the scripts imply: the forceps at 1, the stick at 2 and 8.
		tray = World.Obj("Tray", null, new Vector3(800, -4));
		var knife = Tool<G2_D_Knife>(k => { k._eye = eye; k.cut_image = cut; k.marker_line = guide; });
		// The forceps are built by hand because their two halves live inside the tool itself. The
		// steps then mirror Tool: Hints, list add, deactivate.
		GO fObj = Img("forceps", tray);
		GO[] halves = { Img("forcep_top", fObj, false), Img("forcep_bottom", fObj, false) };
		foreach (GO h in halves) h.With<G2_D_ForcepCollision>(c => { c.f_top = halves[0]; c.f_bottom = halves[1]; c.openwound_img = wound; });
		var forceps = fObj.With<G1_D_Forcep>(f =>
		{
			f.forcep_right = halves[0]; f.forcep_left = halves[1];
			f.movingCollider = new Collider2D[] { halves[0].AddComponent<BoxCollider2D>(), halves[1].AddComponent<BoxCollider2D>() };
		});
		Hints(forceps);
		tools.Add(fObj);
		fObj.SetActive(false);
		GO inpos = null;
		// inpos is captured from the wiring lambda so the stick animation can be attached to it
		// afterwards.
		var stick = Tool<G2_D_Stick>(s => s.stick_inpos = inpos = Img("stick_inpos", s.gameObject, false));
		var stickAnim = inpos.With<G2_D_StickAnimation>(a => { a.tissue_upper = tUp; a.tissue_lower = tLow; a.stick_parent = stick.gameObject; a.tissueBackColls = backColls; });
		Hints(stickAnim);
		var grinder = Tool<G2_D_Grinder>(g => { g.cutter_location = "cutter_"; g.boneParticles = g.gameObject.AddComponent<ParticleSystem>(); }, "cutter");
		var tweezer = Tool<G2_D_Tweezer>(t => { t.bone = bone; t.hand_tray = handTray; }, "tweezer_closed");
		var screw = Tool<G2_D_Screw>();
		var drill = Tool<G2_D_Drill>(d => { d.clip_collider = clipColl; d.mask = mask; });
		var clip = Tool<G2_D_Clip>();
		// The stick goes into the list a second time, at index 8, for the second pass that puts
		// the tissues back.
		tools.Add(stick.gameObject);
		var tube = Tool<G2_D_Tube>(t => { t.blood = Im(Img("blood", chr)); t.bulb = Img("bulb", chr); t.bulb.AddComponent<Animator>().enabled = false; }, "tube_on");
		Img("on", tube.on_button, false);
		var shock = Tool<G2_D_Shock>(s => s.rib_cage = Img("rib_cage", chr));
		Img("beat", shock.rib_cage, false);
		var medicine = Tool<G2_D_Medicine>(m => { m.medicinePartices = m.gameObject.AddComponent<ParticleSystem>(); Img("cap", m.gameObject); });
		var cotton = Tool<G2_D_Cotton>();
		var marker = Tool<G2_D_Marker>(m => m.markerline_img = line);
		var needle = Tool<G2_D_Needle>(n => { n.eye = eye.gameObject; n.bandage_colliders = bandColls; });
		var bandage = Tool<G2_D_Bandage>();

		GO wellDone = World.Obj("WellDone", null, new Vector3(0, 1000));
		var tm = World.Obj("ToolsManager").With<ToolsManager_2>(t =>
		{
			// The next gameplay pref is asserted as set when the round ends.
			t.tray = tray; t.tools = tools.ToArray(); t.wellDone = wellDone; t.nextGameplayPref = MyConstants.STOMACH_PLAYED;
			t.FinishParticles = World.Obj("fx").AddComponent<ParticleSystem>();
			t.toolParticles = tray.AddComponent<ParticleSystem>();
		});
		Button done = World.Obj("Done", wellDone).With<Button>(b => b.onClick.AddListener(tm.DoneClick));
		Engine.Step();
		// The eyes blink before the surgery starts, and the knife step stops them.
		Assert.True(eye.IsInvoking("eyeCloseAnimation"));

		// A tap undresses the character and brings the knife, which puts the eyes to sleep.
		Engine.Tap(Scr(body));
		// The tap is followed by a direct PointerClick call. By 4 s the character is undressed and
		// the tray has slid to x 0.
		getNaked.PointerClick();
		Engine.Run(4f);
		Assert.True(naked.activeSelf);
		Assert.Equal(0f, tray.transform.localPosition.x, 3);
		Assert.False(eye.IsInvoking("eyeCloseAnimation"));
		DragTo(knife, knifeColl, 0.6f);
		Stroke(knife, "KnifeDrag", () => cut.fillAmount >= 1, 3f);

		// Both forceps halves in their slots spread the wound, then the view zooms to the ribs.
		DragTo(forceps, fTop, 0.5f);
		DragTo(forceps, fBottom, 1.6f);
		// With both halves placed, the wound's y scale reaches 1 within 1.6 s. The zoom view is
		// active 4 s later.
		Assert.Equal(1f, wound.transform.localScale.y, 3);
		Engine.Run(4f);
		Assert.True(zoom.activeSelf);

		// The stick's first pass pushes both tissues aside; then the bone work.
		foreach (GO c in new[] { tcTop, tcBottom }) { DragTo(stick, c, 0.02f); stickAnim.StickDrag(); Engine.Run(1f); }
		// The first stick pass moves the upper tissue to x -265.
		Assert.Equal(-265f, tUp.transform.localPosition.x, 3);
		Engine.Run(3f);
		DragTo(grinder, gLeft, 2.5f);
		DragTo(grinder, gRight, 5f);
		DragTo(tweezer, tweezColl, 1.6f);
		// Moving the pointer to the hand tray while the tweezer holds the bone leaves the bone
		// parented under the tweezer's inner child.
		Engine.Move(Scr(handTray));
		Engine.Run(3.5f);
		Assert.Same(tweezer.transform.GetChild(0).GetChild(0), bone.transform.parent);
		DragTo(screw, screws[0], 0.5f);
		DragTo(screw, screws[1], 3f);
		DragTo(drill, drills[0], 4f);
		DragTo(drill, drills[1], 6.5f);
		Assert.Same(mask.transform, clipColl.transform.parent);
		DragTo(clip, clipColl, 3f);
		Assert.True(clipColl.transform.GetChild(0).gameObject.activeSelf);

		// The second pass puts the tissues back; the view returns to the character and the forceps close.
		foreach (GO c in new[] { tbTop, tbBottom }) { DragTo(stick, c, 0.02f); stickAnim.StickDrag(); Engine.Run(1f); }
		Engine.Run(6f);
		Assert.False(zoom.activeSelf);
		Assert.Equal(0.2f, wound.transform.localScale.y, 3);
		// After the second stick pass the manager is at tool 9, the tube, matching the list order
		// above.
		Assert.Equal(9, tm.tool_no);

		// The tools on the character.
		DragTo(tube, tubeColl, 0.3f);
		// The tube machine is started by a direct call once the tube is placed.
		tube.StartMachine();
		Engine.Run(5f);
		DragTo(shock, shockColl, 8.5f);
		// After 8.5 s of shock, the rib cage is retagged.
		Assert.Equal("MoveToolTag", shock.rib_cage.tag);
		DragTo(medicine, medColl, 4.5f);
		Assert.Equal(1f, stain.transform.localScale.x, 3);
		// Fifteen cotton dabs, with a longer wait after the last one, fade the stain to zero
		// alpha.
		for (int i = 0; i < 15; i++) DragTo(cotton, stain, i < 14 ? 0.3f : 3.3f);
		Assert.Equal(0f, Im(stain).canvasRenderer.GetAlpha(), 3);
		DragTo(marker, markColl, 0.6f);
		Stroke(marker, "Marker_Drag", () => line.fillAmount >= 1, 3f);

		// The needle wakes the eyes and sews four stitches; the bandage ends the round.
		Assert.True(eye.IsInvoking("eyeCloseAnimation"));
		foreach (GO s in stitches) DragTo(needle, s, 1.1f);
		Engine.Run(2.8f);
		Assert.True(bandColls.activeSelf);
		DragTo(bandage, bandColl, 5f);
		// Index 15 is the bandage, the last entry, and the well-done panel has slid to the origin.
		Assert.Equal(15, tm.tool_no);
		Assert.Equal(Vector3.zero, wellDone.transform.localPosition);
		Assert.True(MyUtils.GetBool(MyConstants.STOMACH_PLAYED));
		Engine.Click(done);
		// Done stores gameplay number 5 and loads the selection screen within 1.1 s.
		Assert.Equal(5, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Engine.Run(1.1f);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
	}
}
