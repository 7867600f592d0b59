/*
 * Drives one full BloodCount playthrough with simulated mouse input. It builds the spots with
 * ToolLevel.Target across the three views (l.zoom, l.zoom2 and l.chars) and wires each tool's
 * script through With. It then lists the tools in manager.tools in the order they are played. Each
 * step waits until the manager tags the next tool MoveToolTag, plays it with Engine presses and
 * moves, and asserts the state its script leaves. Glide is the only local helper; it spreads one
 * held drag over five mouse moves.
 */
using UnityEngine;
using Xunit;

public class BloodCountTests
{
	// Tool order: in the first zoom view the cotton, the knife (its cut) and the forceps (which
	// widen that cut and switch to the second zoom view); there the tweezer (purple1, purple2 onto
	// the hand tray), the dropper and Thorat_Injection (each ends in ToolOut), then Blood_Injection,
	// which draws blood and switches back to the character view, where the last tool, Blood_Machine,
	// counts. The tools that come after a view switch carry isSwitchScene, so ToolIn waits for it.
	[Fact]
	public void CottonToMachineCountsToThreePointEightAndEndsWellDone()
	{
		// The pref key passed here is the same one l.Finish receives at the end, so the level is
		// built and checked against one key.
		ToolLevel l = new ToolLevel("BloodCount", MyConstants.throat_PLAYED);
		// After the tag, Target's name arguments become children in order, so each dirt's child 0
		// is its dirt_glow, just as the knife spot's child 0 is cut below.
		GameObject[] dirt = { ToolLevel.Target("dirt_1", l.zoom, -3, 2, "CottonColliderTag", "dirt_glow"), ToolLevel.Target("dirt_2", l.zoom, 3, 2, "CottonColliderTag", "dirt_glow") };
		GameObject knifeAt = ToolLevel.Target("KnifeCollider", l.zoom, 0, 2, null, "cut", "skin_mark", "knife_hint");
		GameObject cut = knifeAt.transform.GetChild(0).gameObject;
		// The cut starts flat (y 0) and narrow (x 0.2), so the later checks that y reached 1 after
		// the knife stroke and x reached 1 after the forceps can only pass if those tools changed
		// it.
		cut.transform.localScale = new Vector3(0.2f, 0, 1);
		GameObject rightAt = ToolLevel.Target("ForcepColl_right", l.zoom, 1.5f, 1, null, "right_glow");
		GameObject leftAt = ToolLevel.Target("ForcepColl_left", l.zoom, -1.5f, 1, null, "left_glow");
		GameObject purple1 = ToolLevel.Target("purple1", l.zoom2, -3, 2, "TweezerCollideTag", "purple_glow");
		GameObject purple2 = ToolLevel.Target("purple2", l.zoom2, 3, 2, "TweezerCollideTag", "purple_glow");
		GameObject handTray = World.Sprite("hand_tray", l.zoom2, new Vector3(5, -1, 0), true);
		World.Obj("tray_purple1", handTray).SetActive(false);
		World.Obj("tray_purple2", handTray).SetActive(false);
		GameObject veinAt = ToolLevel.Target("InjectionCollider", l.zoom2, 0, 2, null, "vein_hint");
		GameObject machineAt = ToolLevel.Target("MachineCollider", l.chars, 5, 1, null, "machine_hint");
		GameObject blood = World.Obj("blood", machineAt, new Vector3(0, 1, 0));
		blood.AddComponent<SpriteRenderer>().enabled = false;
		TextMesh count = World.Obj("count_text", l.chars, new Vector3(5, 3, 0)).AddComponent<TextMesh>();

		GameObject cotton = l.Tool("cotton", out GameObject swab);
		ToolLevel.Move(cotton, swab);
		// Two collisions to match the two dirt spots the cotton must clean.
		cotton.With<Cotton>(c => c.total_collisions = 2);

		GameObject knife = l.Tool("knife", out GameObject blade);
		ToolLevel.Move(knife, blade);
		knife.With<Blood_Knife>();
		blade.With<DragKnife>(d => d.cut = cut);

		GameObject forceps = l.Tool("forceps", out GameObject pair, true, false);
		GameObject right = World.Sprite("forcep_right", pair), left = World.Sprite("forcep_left", pair);
		GameObject hintTop = World.Obj("hint_top", l.zoom), hintBottom = World.Obj("hint_bottom", l.zoom);
		foreach (GameObject half in new[] { right, left })
		{
			half.transform.localScale = new Vector3(0.85f, 0.85f, 1);
			half.SetActive(false);
			half.With<ForcepCollision_Blood>(f => { f.f_top = right; f.f_bottom = left; f.cut = cut; });
		}
		forceps.With<Forceps>(f => { f.forcep_right = right; f.forcep_left = left; f.hint_top = hintTop; f.hint_bottom = hintBottom; f.movingCollider = new Collider2D[] { right.GetComponent<BoxCollider2D>(), left.GetComponent<BoxCollider2D>() }; });

		GameObject tweezer = l.Tool("tweezer", out GameObject tips);
		ToolLevel.Move(tweezer, tips, switchScene: true);
		SpriteRenderer open = World.Obj("tweezer_open", tips).AddComponent<SpriteRenderer>();
		World.Sprite("tweezer_purple1", open.gameObject).SetActive(false);
		World.Sprite("tweezer_purple2", open.gameObject).SetActive(false);
		tweezer.With<Stomach_Tweezer>(t => t.tweezer_open = open);
		// The tray script is kept so the test can read its tweezed count after both pieces land.
		Stomach_HandTray trayScript = handTray.With<Stomach_HandTray>(h => h.tweezer = tweezer);

		GameObject dropper = l.Dropper(l.zoom2, out GameObject[] drops, new Vector3(-6, 2, 0), new Vector3(6, 2, 0));
		GameObject syringe = l.Injection(l.zoom2, out GameObject[] spots);

		GameObject drawer = l.Tool("blood_syringe", out GameObject barrel);
		GameObject[] inj = new GameObject[3];
		// Only the first of the three syringe frames starts visible, since i == 0 holds only on
		// the first pass.
		for (int i = 0; i < 3; i++) (inj[i] = World.Obj("blood_syringe_" + i, barrel)).AddComponent<SpriteRenderer>().enabled = i == 0;
		ParticleSystem blood1 = World.Obj("blood1", veinAt).AddComponent<ParticleSystem>(), blood2 = World.Obj("blood2", veinAt).AddComponent<ParticleSystem>();
		ToolLevel.Move(drawer, barrel);
		drawer.With<Blood_Injection>(b => { b.inj1 = inj[0]; b.inj2 = inj[1]; b.inj3 = inj[2]; b.blood1 = blood1; b.blood2 = blood2; });

		GameObject sample = l.Tool("blood_sample", out GameObject tube);
		ToolLevel.Move(sample, tube, last: true, switchScene: true);
		sample.With<Blood_Machine>(m => m.count_text = count);
		// This array order is the order in which the manager hands out tools, so it must match the
		// step order below.
		l.manager.tools = new[] { cotton, knife, forceps, tweezer, dropper, syringe, drawer, sample };

		l.Begin(cotton);
		Engine.Press(World.ScreenOf(cotton.transform.position));
		// Each dirt is rubbed by dipping 1.5 units below it and coming back, at most 20 times,
		// stopping early once its collider is turned off, which marks it cleaned.
		foreach (GameObject d in dirt)
			for (int i = 0; i < 20 && d.GetComponent<BoxCollider2D>().enabled; i++)
			{
				Engine.Move(World.ScreenOf(d.transform.position + new Vector3(0, -1.5f, 0)));
				Engine.Move(World.ScreenOf(d.transform.position));
			}
		Engine.Release();
		// The glow child of every dirt must be hidden once cleaning is done.
		foreach (GameObject d in dirt) Assert.False(d.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);

		ToolLevel.Until(() => knife.tag == "MoveToolTag");
		World.Drag(knife, knifeAt.transform.position);
		Engine.Run(0.2f);
		// The stroke starts on the blade and goes 2 pixels down per move, up to 200 moves (400
		// pixels), and ends as soon as the blade loses its tag, which the knife does when the cut
		// is finished.
		Vector2 p = World.ScreenOf(blade.transform.position);
		Engine.Press(p);
		for (int i = 0; i < 200 && blade.tag != "Untagged"; i++) Engine.Move(p -= new Vector2(0, 2));
		Engine.Release();
		Assert.True(cut.transform.localScale.y >= 1);

		ToolLevel.Until(() => forceps.tag == "MoveToolTag");
		// The forceps go to the right spot first; after a short wait the left spot completes them
		// and opens the second zoom view.
		World.Drag(forceps, rightAt.transform.position);
		Engine.Run(0.3f);
		World.Drag(forceps, leftAt.transform.position);
		ToolLevel.Until(() => l.zoom2.activeSelf);
		// The right half stays attached to the spot it was dropped on.
		Assert.Equal(rightAt.transform, right.transform.parent);
		Assert.Equal(1, cut.transform.localScale.x, 3);
		Assert.False(hintTop.activeSelf || hintBottom.activeSelf);

		ToolLevel.Until(() => tweezer.tag == "MoveToolTag");
		// A single press is held for both pieces, so each Glide is one continuous drag from
		// pick-up to the tray.
		Engine.Press(World.ScreenOf(tweezer.transform.position));
		foreach (GameObject purple in new[] { purple1, purple2 })
		{
			Glide(tweezer.transform.position, purple.transform.position);
			// Reaching a piece makes it a child of the tweezer, which shows it was picked up.
			Assert.Equal(tweezer.transform, purple.transform.parent);
			Engine.Run(0.6f);
			Glide(purple.transform.position, handTray.transform.position);
			// The wait lets the tray finish taking the piece before the next one is fetched.
			Engine.Run(1.1f);
		}
		Engine.Release();
		Assert.Equal(2, trayScript.tweezed);
		Assert.True(handTray.transform.GetChild(1).gameObject.activeSelf);

		// These shared ToolLevel helpers play the dropper and the throat injection through to
		// ToolOut.
		l.PlayDropper(dropper, drops);
		l.PlayInjection(syringe, spots);

		ToolLevel.Until(() => drawer.tag == "MoveToolTag");
		World.Drag(drawer, veinAt.transform.position);
		// Drawing blood ends by returning to the character view, so the wait is on l.chars
		// becoming active.
		ToolLevel.Until(() => l.chars.activeSelf);
		Assert.True(blood1.isPlaying && blood2.isPlaying);
		Assert.False(l.zoom2.activeSelf);

		ToolLevel.Until(() => sample.tag == "MoveToolTag");
		World.Drag(sample, machineAt.transform.position);
		// The machine's count is read only once the text's green channel reaches 0, which the test
		// takes as the count being done.
		ToolLevel.Until(() => count.color.g == 0);
		Assert.Equal("3.8", count.text);
		Assert.Equal(1, blood.GetComponent<SpriteRenderer>().color.a, 3);
		l.Finish(MyConstants.throat_PLAYED, 7);
	}

	/// Moves the held mouse from one world point to another in five frames.
	static void Glide(Vector3 from, Vector3 to)
	{
		// Both ends are turned into screen points once, so the path is a straight line on screen.
		Vector2 a = World.ScreenOf(from), b = World.ScreenOf(to);
		// Since i runs from 1 to 5, the first move is already a fifth of the way and the last
		// lands exactly on b; from (0,0) to (100,50) it goes (20,10), (40,20), (60,30), (80,40),
		// (100,50).
		for (int i = 1; i <= 5; i++) Engine.Move(a + (b - a) * (i / 5f));
	}
}
