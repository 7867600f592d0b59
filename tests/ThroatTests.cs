using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ThroatTests
{
	// Tool order: the torch first (in Throat it turns on "colliders", the group holding every later
	// target), then the dropper and the injection (each ends in ToolOut, so neither can be last),
	// then the spray, whose MoveTool.ToolBack with isLastTool calls GameplayEnd.
	[Fact]
	public void TorchDropperInjectionAndSprayLeadToWellDone()
	{
		ToolLevel l = new ToolLevel("Throat", MyConstants.ASTHMA_PLAYED);
		GameObject torchSpot = ToolLevel.Target("TorchCollider", l.zoom, -6, 2, null, "torch_hint");
		GameObject later = World.Obj("colliders", l.zoom);
		later.SetActive(false);

		GameObject torch = l.Tool("torch", out GameObject lit);
		SpriteRenderer off = World.Obj("torch_off", lit).AddComponent<SpriteRenderer>();
		SpriteRenderer on = World.Obj("torch_on", lit).AddComponent<SpriteRenderer>();
		on.enabled = false;
		ToolLevel.Move(torch, lit);
		torch.With<Eye_Torch>(t => { t.torch_off = off; t.torch_on = on; t.hint = torchSpot.transform.GetChild(0).gameObject; t.colliders = later; });

		GameObject dropper = l.Dropper(later, out GameObject[] drops, new Vector3(-3, 2, 0), new Vector3(3, 2, 0));
		GameObject syringe = l.Injection(later, out GameObject[] spots);

		GameObject sprayAt = ToolLevel.Target("SprayCollider", later, 0, 2.5f, null, "spray_hint");
		GameObject spray = l.Tool("spray", out GameObject holder);
		GameObject can = World.Sprite("spray_can", holder, new Vector3(-0.01f, 0.06f, 0));
		World.Obj("spray_pressed", can, new Vector3(0, 0.97f, 0));
		ParticleSystem mist = World.Obj("spray_mist", can).AddComponent<ParticleSystem>();
		can.With<Asthma_SprayPress>(p => p.SprayParticle = mist);
		ToolLevel.Move(spray, holder, last: true);
		spray.With<Asthma_Spray>(s => s.hint = sprayAt.transform.GetChild(0).gameObject);
		l.manager.tools = new[] { torch, dropper, syringe, spray };

		l.Begin(torch);
		World.Drag(torch, torchSpot.transform.position);
		ToolLevel.Until(() => later.activeSelf);
		Assert.True(on.enabled);
		Assert.False(off.enabled);

		l.PlayDropper(dropper, drops);
		l.PlayInjection(syringe, spots);

		ToolLevel.Until(() => spray.tag == "MoveToolTag");
		World.Drag(spray, sprayAt.transform.position);
		for (int i = 0; i < 3; i++)
		{
			ToolLevel.Until(() => can.tag == "MoveToolTag");
			Engine.Run(0.3f);
			World.Tap(can);
		}
		Assert.True(mist.isPlaying);
		l.Finish(MyConstants.ASTHMA_PLAYED, 8);
		Assert.True(MyUtils.GetBool(MyConstants.ALL_GP_PLAYED));
	}
}

/// A ToolsManager level as its scene holds it: the sprite fade, the tray the tools slide in on, the
/// character and zoom views, the praise sprite and the tapped starter; and how a player goes through
/// the tools the two levels share (dropper, injection).
class ToolLevel
{
	public GameObject tray, chars, zoom, zoom2, wellDone, starter;
	public ToolsManager manager;

	public ToolLevel(string scene, string nextPref)
	{
		World.Reset();
		World.Load(scene);
		World.Obj("FadeSP").With<SpriteRenderer>().gameObject.With<FadeSP>();
		tray = World.Obj("bottom_tray", World.Obj("Tray", null, new Vector3(0, -4, 0)), new Vector3(8, 0, 0));
		tray.AddComponent<SpriteRenderer>().enabled = false;
		chars = World.Obj("CharaterScene");
		zoom = World.Obj("ZoomScene");
		zoom2 = World.Obj("ZoomScene2");
		zoom.SetActive(false);
		zoom2.SetActive(false);
		starter = World.Sprite("hand", chars, new Vector3(-5, 2, 0));
		World.Obj("hand_hint", starter);
		starter.With<Blood_TapHand>();
		wellDone = World.Sprite("WellDone", null, new Vector3(0, 10, -1));
		wellDone.With<WellDone>();
		ParticleSystem confetti = World.Obj("FinishParticles").AddComponent<ParticleSystem>();
		manager = World.Obj("ToolsManager").With<ToolsManager>(m => { m.bottom_tray = tray; m.WellDone = wellDone; m.FinishParticles = confetti; m.nextGameplayPref = nextPref; });
		World.Obj("SwitchScene").With<SwitchScene>(s => { s.CharaterScene = chars; s.ZoomScene = zoom; s.ZoomScene2 = zoom2; });
	}

	public static void Until(Func<bool> done, float seconds = 12)
	{
		for (float t = 0; !done(); t += Engine.FrameTime)
		{
			Assert.True(t < seconds, "waited too long");
			Engine.Step();
		}
	}

	/// A place a tool goes onto: a trigger box with a sprite, and sprite children.
	public static GameObject Target(string name, GameObject parent, float x, float y, string tag, params string[] children)
	{
		GameObject g = World.Sprite(name, parent, new Vector3(x, y, 0), true);
		if (tag != null) g.tag = tag;
		foreach (string c in children) World.Obj(c, g).AddComponent<SpriteRenderer>();
		return g;
	}

	/// A tray tool, inactive and untagged until ToolIn, with a body (its children's triggers reach
	/// it) and child 0, the image held while dragging.
	public GameObject Tool(string name, out GameObject held, bool heldShown = false, bool heldBox = true)
	{
		GameObject t = World.Sprite(name, tray);
		t.SetActive(false);
		t.AddComponent<Rigidbody2D>();
		held = heldBox ? World.Sprite(name + "_held", t) : World.Obj(name + "_held", t);
		held.SetActive(heldShown);
		return t;
	}

	public static MoveTool Move(GameObject tool, GameObject held, bool last = false, bool switchScene = false)
	{
		return tool.With<MoveTool>(m => { m.hints = new GameObject[0]; m.movingCollider = new Collider2D[] { held.GetComponent<BoxCollider2D>() }; m.isLastTool = last; m.isSwitchScene = switchScene; });
	}

	public void Begin(GameObject firstTool)
	{
		Engine.Step();
		World.Tap(starter);
		Until(() => zoom.activeSelf);
		Assert.False(chars.activeSelf);
		Until(() => firstTool.tag == "MoveToolTag");
	}

	/// The dropper (its bulb box above the tray image's centre) and its targets: child 0 the spot it
	/// clears, child 1 a highlight.
	public GameObject Dropper(GameObject parent, out GameObject[] targets, params Vector3[] at)
	{
		GameObject t = Tool("dropper", out GameObject held, true);
		held.GetComponent<SpriteRenderer>().enabled = false;
		BoxCollider2D bulb = held.GetComponent<BoxCollider2D>();
		bulb.offset = new Vector2(0, 0.6f);
		bulb.size = new Vector2(0.6f, 0.6f);
		GameObject pressed = World.Obj("dropper_pressed", held);
		pressed.SetActive(false);
		GameObject drop = World.Obj("drop", held, new Vector3(0, -1, 0));
		drop.AddComponent<SpriteRenderer>();
		drop.transform.localScale = Vector3.zero;
		held.With<Blood_DropperClick>(c => { c.dropper_pressed = pressed; c.drop = drop; c.dropPos = new Vector3(0, -1, 0); c.total_collisions = at.Length; });
		t.With<Dropper>(d => d.hints = new[] { World.Obj("dropper_hint", parent) });
		targets = Array.ConvertAll(at, p => Target("drop_" + p.x, parent, p.x, p.y, "DropperColliderTag", "spot", "drop_hint"));
		return t;
	}

	/// Onto each target, then two taps on the dropper: the spot fades out.
	public void PlayDropper(GameObject dropper, GameObject[] targets)
	{
		GameObject held = dropper.transform.GetChild(0).gameObject;
		foreach (GameObject target in targets)
		{
			Until(() => dropper.tag == "MoveToolTag");
			World.Drag(dropper, target.transform.position);
			Assert.Equal(target.transform, held.transform.parent);
			Assert.False(dropper.GetComponent<Dropper>().hints[0].activeSelf);
			Engine.Run(1f);
			for (int i = 0; i < 2; i++)
			{
				Until(() => held.tag == "MoveToolTag");
				Engine.Tap(World.ScreenOf(held.transform.position + new Vector3(0, 0.6f, 0)));
			}
		}
		Until(() => held.transform.parent == dropper.transform && dropper.activeSelf == false);
		foreach (GameObject target in targets) Assert.Equal(0, target.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 3);
	}

	/// The syringe and its two targets ("1" and "2"): child 0 the swelling it shrinks, child 1 a highlight.
	public GameObject Injection(GameObject parent, out GameObject[] targets)
	{
		GameObject t = Tool("syringe", out GameObject held);
		GameObject[] frames = new GameObject[3];
		for (int i = 0; i < 3; i++) (frames[i] = World.Obj("syringe_" + i, held)).AddComponent<SpriteRenderer>();
		held.With<Thorat_InjectionClick>(c => { c.injection_1 = frames[0]; c.injection_2 = frames[1]; c.injection_3 = frames[2]; });
		t.With<Thorat_Injection>(s => s.hints = new[] { World.Obj("syringe_hint", parent) });
		targets = new[] { Target("1", parent, -6.5f, -1.5f, "InjectionColliderTag", "swelling", "inj_hint"), Target("2", parent, 6.5f, -1.5f, "InjectionColliderTag", "swelling", "inj_hint") };
		return t;
	}

	/// Onto each target, then a tap on the syringe there: the swelling shrinks away.
	public void PlayInjection(GameObject syringe, GameObject[] targets)
	{
		GameObject held = syringe.transform.GetChild(0).gameObject;
		foreach (GameObject target in targets)
		{
			Until(() => syringe.tag == "MoveToolTag");
			World.Drag(syringe, target.transform.position);
			Assert.Equal(target.transform, held.transform.parent);
			Assert.False(syringe.GetComponent<Thorat_Injection>().hints[0].activeSelf);
			Engine.Run(0.2f);
			World.Tap(held);
		}
		Until(() => !syringe.activeSelf);
		foreach (GameObject target in targets) Assert.Equal(Vector3.zero, target.transform.GetChild(0).localScale);
	}

	/// The praise sprite comes down with the next gameplay's pref set; a tap stores the level's number,
	/// shows the success ad and loads the selection screen.
	public void Finish(string nextPref, int number)
	{
		Until(() => MyUtils.GetBool(nextPref));
		Engine.Run(1.1f);
		Assert.True(chars.activeSelf);
		Assert.Equal(0, wellDone.transform.position.y, 3);
		Assert.Equal(0, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		World.Tap(wellDone);
		Assert.Equal(number, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Engine.Run(1.3f);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
		Assert.Contains(4, ConsoliAds.Instance.shown);
	}
}
