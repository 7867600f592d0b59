/*
 * Plays the Stomach level from the tap on the character to the praise sprite, building every
 * object the level's components look for. Spot makes triggers with named sprite children, and Tool
 * makes tray tools with a body and a dragged image, all parented under the static tray that the
 * test sets first. ToolsManager gets the tools in order; Next waits until each one is active and
 * tagged MoveToolTag before Path drags it. Checks along the way cover the cut, the switch to the
 * zoom view, the stomach's opacity, the stitches, the saved preferences and the scene loaded at
 * the end.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StomachTests
{
	/// <summary>
	/// The test must set this before any call to Tool, because Tool parents every tool under it.
	/// </summary>
	static GameObject tray;
	static readonly Vector3 up = new Vector3(0, 1, 0);
	static readonly GameObject[] none = new GameObject[0];

	static SpriteRenderer Sr(GameObject g) { return g.GetComponent<SpriteRenderer>(); }
	static GameObject Kid(GameObject g, int i = 0) { return g.transform.GetChild(i).gameObject; }
	static GameObject Pic(string n, GameObject p, float x = 0, float y = 0, bool on = true)
	{
		var g = World.Obj(n, p, new Vector3(x, y, 0));
		g.AddComponent<SpriteRenderer>();
		g.SetActive(on);
		return g;
	}

	// A trigger the tools look for: child sprites as named ("-name" starts inactive), then its hint.
	static GameObject Spot(string n, GameObject p, float x, float y, string tag = null, float size = 1, params string[] kids)
	{
		GameObject g = World.Sprite(n, p, new Vector3(x, y, 0), true);
		if (tag != null) g.tag = tag;
		g.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
		// The named kids come first and the hint last, so Kid(spot) returns the first named kid.
		foreach (string k in kids) Pic(k.TrimStart('-'), g, 0, 0, k[0] != '-');
		Pic("hint", g);
		return g;
	}

	// A tray tool resting at (0,1), inactive and untagged, with a body and its dragged image as child 0.
	static GameObject Tool(string n, bool move = true, bool hit = true)
	{
		var t = World.Sprite(n, tray, up);
		t.AddComponent<Rigidbody2D>();
		t.SetActive(false);
		// Without hit, the dragged image is a bare sprite with no collider, as for the forceps,
		// whose hits come from the halves inside it.
		GameObject m = hit ? World.Sprite(n + "_moving", t) : Pic(n + "_moving", t);
		m.SetActive(false);
		if (move) t.With<MoveTool>(c => { c.returnPosition = up; c.hints = none; c.movingCollider = new[] { m.GetComponent<Collider2D>() }; });
		return t;
	}
	static GameObject Tool<T>(string n, Action<T> wire, bool move = true) where T : Component
	{
		GameObject t = Tool(n, move);
		t.With(wire);
		return t;
	}

	/// <summary>
	/// Steps at most 400 frames, stopping as soon as done holds, and fails if it still does not
	/// hold.
	/// </summary>
	static void Until(Func<bool> done) { for (int i = 0; i < 400 && !done(); i++) Engine.Step(); Assert.True(done()); }
	/// <summary>
	/// Active and tagged MoveToolTag is the state the waits treat as a tool handed to the player.
	/// </summary>
	static bool Ready(GameObject t) { return t.activeInHierarchy && t.tag == "MoveToolTag"; }
	static void Next(GameObject tool) { Until(() => Ready(tool)); }
	static Vector3 At(GameObject g, float dx = 0, float dy = 0) { return g.transform.position + new Vector3(dx, dy, 0); }
	static void MoveTo(Vector3 p) { Engine.Move(World.ScreenOf(p)); }

	// Presses on a tool, moves one frame to each point, and releases there if asked.
	static void Path(GameObject from, bool release, params Vector3[] points)
	{
		// The press starts at the tool's resting place, so the tool must be ready first, and each
		// MoveTo takes one frame.
		Engine.Press(World.ScreenOf(from.transform.position));
		foreach (Vector3 p in points) MoveTo(p);
		if (release) Engine.Release();
	}

	[Fact]
	public void StomachPlaysFromTheTapOnTheCharacterToWellDone()
	{
		World.Reset();
		World.Load("Stomach");
		Pic("FadeSP", null).With<FadeSP>();
		ParticleSystem particles = World.Obj("FinishParticles").With<ParticleSystem>();
		tray = Pic("bottom_tray", World.Obj("TrayHolder", null, new Vector3(0, -5, 0)), 8);
		var wellDone = World.Sprite("WellDone", null, new Vector3(0, 10, 0)).With<WellDone>().gameObject;

		// The character view, then the zoom view the forceps open.
		var charView = World.Obj("CharacterScene");
		var character = World.Sprite("character", charView, new Vector3(0, 3.5f, 0));
		character.tag = "Player";
		GameObject[] px = new GameObject[5], dirt = new GameObject[2], holes = new GameObject[3];
		for (int i = 0; i < 5; i++) px[i] = Pic("pixelated" + i, charView, 0, 3.5f, false);
		GameObject naked = Pic("naked", charView, 0, 3.5f, false), hint = Pic("hand_hint", charView, 0, 2);
		character.With<CharacterGetNaked>(c => { c.pixelated = px; c.naked = naked; c.hand_hint = hint; });
		Pic("eye", charView, 0.3f, 4).With<CharEye_SP>(e => e.eyesLocation = "Stomach/eye");
		for (int i = 0; i < 2; i++) dirt[i] = Spot("dirt", charView, -5 + 2 * i, 1, "CottonColliderTag");
		GameObject knifeColl = Spot("KnifeCollider", charView, 3, 2, null, 1, "cut"), cut = Kid(knifeColl);
		// The cut starts with zero height and must reach y scale 1 under the knife drag.
		cut.transform.localScale = new Vector3(0.2f, 0, 1);
		GameObject collRight = Spot("ForcepColl_right", charView, 6, -1), collLeft = Spot("ForcepColl_left", charView, 1.5f, -1);
		var holder = World.Obj("holes", charView);
		// Each hole is a 0.4-unit trigger with an inactive stitch, which the needle later turns
		// on.
		for (int i = 0; i < 3; i++) holes[i] = Spot("hole", holder, -5 + 1.5f * i, -2, "NeedleColliderTag", 0.4f, "-stitch");
		var bandageColl = Spot("BandageCollider", charView, 3, -2.5f, null, 1, "bandage");
		Kid(bandageColl).transform.localScale = new Vector3(1, 0, 1);

		var zoomView = World.Obj("ZoomScene");
		GameObject tissueR = Spot("tissue_right", zoomView, 6, 0), tissueL = Spot("tissue_left", zoomView, -6, 0);
		var stomachFull = Pic("stomach_full", zoomView);
		GameObject kc = World.Obj("knife_colliders", zoomView), gc = World.Obj("glue_colliders", zoomView);
		GameObject[] knifeCuts = new GameObject[3], gluePoints = new GameObject[13], insects = new GameObject[2];
		// The cut and glue markers have their sprites off, so only their triggers matter.
		for (int i = 0; i < 3; i++) Sr(knifeCuts[i] = Spot("cut", kc, i - 1, 3, "KnifeColliderTag", 0.4f)).enabled = false;
		for (int i = 0; i < 13; i++) Sr(gluePoints[i] = Spot("glue", gc, -3 + 0.5f * i, 3.5f, "GlueColliderTag", 0.4f)).enabled = false;
		GameObject fish = Spot("fish", zoomView, -3, -1, "TweezerCollideTag"), shell = Spot("shell", zoomView, 3, -1, "TweezerCollideTag");
		var handTray = Spot("hand_tray", zoomView, 5, -2.5f, null, 1, "-fish_on_tray", "-shell_on_tray");
		for (int i = 0; i < 2; i++) insects[i] = Spot("insect", zoomView, 4 * i - 2, 1.5f, "LaserColliderTag", 1, "insect");
		var sukColl = Spot("SuckerCollider", zoomView, 0, -0.5f, null, 1, "liquid");
		GameObject bulge = Pic("bulge", zoomView), bulge2 = Pic("bulge2", zoomView);
		zoomView.SetActive(false);
		World.Obj("SwitchScene").With<SwitchScene>(s => { s.CharaterScene = charView; s.ZoomScene = zoomView; });

		// The tools, in the order the code fixes (Forceps zoom in, Glue goes back, Needle waits for that).
		var cotton = Tool<Stomach_Cotton>("cotton", c => c.hints = none, false);
		Kid(cotton).With<Stomach_CottonCollision>(c => { c.tray_cotton = cotton; c.total_collisions = 2; });
		var knife = Tool<Knife>("knife", null);
		Kid(knife).With<DragKnife>(d => d.cut = cut);
		// This tool has no MoveTool and its image has no collider; the two forcep halves carry the
		// colliders Forceps uses.
		var forceps = Tool("forceps", false, false);
		GameObject fr = World.Sprite("forcep_right", Kid(forceps)), fl = World.Sprite("forcep_left", Kid(forceps));
		GameObject ht = Pic("hint_top", forceps, 0, 0, false), hb = Pic("hint_bottom", forceps, 0, 0, false);
		Kid(forceps).SetActive(true); fr.SetActive(false); fl.SetActive(false);
		forceps.With<Forceps>(f => { f.forcep_right = fr; f.forcep_left = fl; f.hint_top = ht; f.hint_bottom = hb;
			f.movingCollider = new[] { fr.GetComponent<Collider2D>(), fl.GetComponent<Collider2D>() }; });
		foreach (GameObject g in new[] { fr, fl }) g.With<ForcepCollision_Stomach>(c => { c.f_top = fr; c.f_bottom = fl; c.cut = cut; });
		GameObject stick = Tool("stick", false, false), inpos = World.Sprite("stick_inpos", Kid(stick));
		inpos.With<StickDrag>(s => { s.tray_stick = stick; s.moving_tool = Kid(stick); });
		stick.With<Stomach_Stick>(s => { s.returnPosition = up; s.hints = none; s.moving_tool = Sr(Kid(stick)); s.stick_inpos = Sr(inpos); });
		// total_collision 3 matches the three cut markers under knife_colliders.
		var sKnife = Tool<Stomach_Knife>("stomach_knife", k => { k.total_collision = 3; k.stomach_full = Sr(stomachFull); k.knife_colliders = kc; });
		var tweezer = Tool("tweezer");
		World.Sprite("fish_tweezer", Kid(tweezer)).SetActive(false);
		World.Sprite("shell_tweezer", Kid(tweezer)).SetActive(false);
		tweezer.With<Stomach_Tweezer>(t => t.tweezer_open = Sr(Kid(tweezer)));
		handTray.With<Stomach_HandTray>(h => h.tweezer = tweezer);
		var laser = Tool<Stomach_Laser>("laser", l => { l.beam = Sr(Pic("beam", Kid(l.gameObject))); l.total_collisions = 2; });
		var sucker = Tool<Stomach_Sucker>("sucker", s => { s.bulge = bulge; s.bulge2 = bulge2; });
		sucker.With<TweenRotation>().enabled = false;
		var glue = Tool<Stomach_Glue>("glue", g => { g.stomach_full = Sr(stomachFull); g.glue_colliders = gc; });
		var needle = Tool("needle");
		needle.GetComponent<MoveTool>().isSwitchScene = true;
		BoxCollider2D tip = Kid(needle).GetComponent<BoxCollider2D>();
		// The tip box sits 1.2 below the image, so the needle steps press 1.2 above each hole to
		// put the tip on it.
		tip.offset = new Vector2(0, -1.2f); tip.size = new Vector2(0.4f, 0.4f);
		needle.With<Needle>(n => { n.moving_tool = Kid(needle); n.total_collisions = 3; });
		var bandage = Tool<Stomach_Bandage>("bandage", b => b.bandage = Kid(bandageColl));
		bandage.GetComponent<MoveTool>().isLastTool = true;
		World.Obj("ToolsManager").With<ToolsManager>(t =>
		{
			// The array order is the order in which the tools are handed out.
			t.tools = new[] { cotton, knife, forceps, stick, sKnife, tweezer, laser, sucker, glue, needle, bandage };
			t.bottom_tray = tray; t.WellDone = wellDone; t.nextGameplayPref = MyConstants.BLOOD_PLAYED; t.FinishParticles = particles;
		});

		Engine.Step(); World.Tap(character); Next(cotton);

		// Cotton: a dirt spot fades a tenth per touch and counts once it is gone.
		Vector3[] rub = new Vector3[52];
		// There are 26 points per spot, chosen by i/26, alternating between the spot and 1.5 above
		// it, which is outside its 1-unit box. That gives 13 fresh touches per spot, more than the
		// ten that a tenth-per-touch fade needs.
		for (int i = 0; i < 52; i++) rub[i] = At(dirt[i / 26], 0, i % 2 * 1.5f);
		Path(cotton, true, rub);
		Next(knife);

		// Knife: set on its line, then dragged down until the cut is full length.
		Path(knife, true, At(knifeColl));
		Engine.Run(0.2f);
		// Index 2 lies past the cut and hint the collider was built with, so it is the object the
		// first drag placed there, and the press starts on it.
		Vector2 k0 = World.ScreenOf(At(Kid(knifeColl, 2)));
		// 100 moves of 2 pixels each drag the knife 200 pixels down the screen.
		Engine.Press(k0); for (int i = 1; i <= 100; i++) Engine.Move(k0 - new Vector2(0, 2 * i)); Engine.Release();
		Assert.True(cut.transform.localScale.y >= 1);
		Next(forceps);

		// Forceps: right half, then left half; they open the cut and the view zooms in.
		Path(forceps, true, At(collRight)); Engine.Run(0.3f);
		Path(forceps, true, At(collLeft));
		Next(stick);
		Assert.True(zoomView.activeSelf && !charView.activeSelf);
		// Once the view has zoomed, both forceps hints are off.
		Assert.False(ht.activeSelf || hb.activeSelf);

		// Stick: holds each tissue aside; a tap on it lets the tissue go.
		Path(stick, true, At(tissueR)); Engine.Run(0.6f); World.Tap(inpos);
		// After the first release, the stick must be tagged again before it can be used a second
		// time.
		Until(() => stick.tag == "MoveToolTag");
		Path(stick, true, At(tissueL, 0, -0.5f)); Engine.Run(0.6f); World.Tap(inpos);
		Next(sKnife);

		Path(sKnife, true, Array.ConvertAll(knifeCuts, g => At(g))); Next(tweezer);
		// Opacity 0 on stomach_full shows that the three cuts opened it.
		Assert.Equal(0, Sr(stomachFull).color.a, 2);

		// Tweezer: the fish, then the shell, to the hand tray.
		Path(tweezer, false, At(fish)); Engine.Run(0.6f); MoveTo(At(handTray)); Engine.Run(1.1f);
		MoveTo(At(shell)); Engine.Run(0.6f); MoveTo(At(handTray)); Engine.Release();
		Next(laser);

		// Laser: held on each insect until it has faded away.
		Path(laser, false, At(insects[0])); Engine.Run(3);
		MoveTo(At(insects[1])); Engine.Run(3); Engine.Release();
		// Each insect's sprite child must have faded out completely.
		Assert.All(insects, g => Assert.True(Sr(Kid(g)).color.a <= 0));
		Next(sucker);

		Path(sucker, true, At(sukColl)); Next(glue);

		// Glue on all 13 points closes the stomach and goes back to the character view.
		Path(glue, true, Array.ConvertAll(gluePoints, g => At(g)));
		Next(needle);
		// After all 13 glue points the stomach is opaque again.
		Assert.Equal(1, Sr(stomachFull).color.a, 2);

		// Needle: its tip on each hole in turn.
		foreach (GameObject h in holes)
		{
			Path(needle, true, At(h, 0, 1.2f));
			// After each stitch, either the needle is handed back or, after the last hole, the
			// bandage comes up; waiting for either one keeps the last wait from never ending.
			Until(() => needle.tag == "MoveToolTag" || Ready(bandage));
		}
		Next(bandage);
		Assert.All(holes, h => Assert.True(Kid(h).activeSelf));

		Path(bandage, true, At(bandageColl));
		// The level end sets BLOOD_PLAYED, the nextGameplayPref, and 1.1 s more lets WellDone come
		// down to local y 0.
		Until(() => MyUtils.GetBool(MyConstants.BLOOD_PLAYED)); Engine.Run(1.1f);
		Assert.Equal(0, wellDone.transform.localPosition.y, 2);

		World.Tap(wellDone); Engine.Run(1.3f);
		// The tap stores 6 as GAMEPLAY_NO, loads SelectionScreen and shows ad 4, the success
		// placement.
		Assert.Equal(6, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
		Assert.Contains(4, ConsoliAds.Instance.shown);
	}
}
