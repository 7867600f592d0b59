/*
 * Plays the Eye level from the ice to the well-done panel, using the helpers imported from
 * AsthmaTests (Level, Pic, Target, Tool, Drop, Until, TapWellDone). It first builds the spots in
 * the character view and the zoom view and wires seven tools in play order. It then drops each
 * tool on its spot and waits until tm.tool_no moves on. After each step it asserts the art that
 * tool's script should change.
 */
using System;
using UnityEngine;
using Xunit;
using static AsthmaTests;

public class EyeTests
{
	[Fact]
	public void EyePlaysFromTheIceToWellDone()
	{
		// Level loads the scene and hands back the manager with the tray, character view, zoom
		// view and well-done panel it made.
		ToolsManager tm = Level("Eye", MyConstants.HEAD_PLAYED, out GameObject tray, out GameObject chr, out GameObject zoom, out GameObject wellDone);
		Pic("eye", chr).With<CharEye_SP>(e => e.eyesLocation = "Eye/eye");
		GameObject redEye = Pic("red_eye", chr), hint = World.Obj("hint", chr);
		GameObject iceAt = Target("IceCollider", chr, -4, 1), torchAt = Target("TorchCollider", chr, 0, 2);
		GameObject glassAt = Target("MagnifyingCollider", chr, 4, 1), bandageAt = Target("BandageCollider", chr, 2, 3);
		// The bandage spot's picture starts hidden, so the later check shows the bandage turned it
		// on.
		bandageAt.GetComponent<SpriteRenderer>().enabled = false;
		GameObject tweezerAt = Target("TweezerCollider", zoom, -4, 1);
		Pic("tissue_cover", tweezerAt);
		SpriteRenderer tissue1 = Pic("tissue1", zoom).GetComponent<SpriteRenderer>(), tissue2 = Pic("tissue2", zoom).GetComponent<SpriteRenderer>();
		tissue2.enabled = false;
		GameObject boilAt = Target("BoilParent", zoom, 0, 1.5f);
		GameObject pearl = World.Sprite("pearl", boilAt, Vector3.zero, true);
		// The pearl starts at zero scale; the injection is expected to grow it to full size.
		pearl.transform.localScale = Vector3.zero;
		Pic("broken_boil", zoom);

		GameObject ice = Tool(tray, "ice");
		ice.With<Eye_Ice>(i => i.hint = hint);
		GameObject torch = Tool(tray, "torch");
		SpriteRenderer torchOn = Pic("torch_on", torch.transform.GetChild(0).gameObject).GetComponent<SpriteRenderer>();
		torchOn.enabled = false;
		torch.With<Eye_Torch>(t => { t.torch_off = torch.transform.GetChild(0).GetComponent<SpriteRenderer>(); t.torch_on = torchOn; t.hint = hint; });
		GameObject glass = Tool(tray, "glass");
		glass.With<Eye_MagnifyingGlass>(g => { g.red_eye = redEye; g.hint = hint; });
		GameObject tweezer = Tool(tray, "tweezer", false);
		GameObject closed = Pic("tweezer_closed", tweezer);
		closed.SetActive(false);
		tweezer.With<Eye_Tweezer>(t => { t.tweezer_closed = closed; t.hint = hint; t.tissue1 = tissue1; t.tissue2 = tissue2; });
		GameObject injection = Tool(tray, "injection", false);
		GameObject syringe = injection.transform.GetChild(0).gameObject;
		injection.With<EyeInjection>(e =>
		{
			e.pearl = pearl; e.hint = hint;
			e.injection_1 = Pic("injection_1", syringe); e.injection_2 = Pic("injection_2", syringe); e.injection_3 = Pic("injection_3", syringe);
		});
		GameObject dropper = Tool(tray, "dropper", false);
		GameObject pipette = dropper.transform.GetChild(0).gameObject;
		// The pipette child is active but invisible, and it gets its own collider so World.Tap can
		// hit it.
		pipette.SetActive(true);
		pipette.GetComponent<SpriteRenderer>().enabled = false;
		pipette.AddComponent<BoxCollider2D>();
		GameObject pressed = Pic("dropper_pressed", pipette), drop = Pic("drop", pipette);
		pressed.SetActive(false);
		drop.transform.localPosition = new Vector3(0, -0.5f, 0);
		// The drop rests half a unit under the pipette at zero scale, and dropPos records that
		// rest point.
		drop.transform.localScale = Vector3.zero;
		pipette.With<Eye_DropperClick>(d =>
		{
			d.dropper_pressed = pressed; d.drop = drop; d.dropPos = drop.transform.localPosition;
			d.pearl = pearl.GetComponent<SpriteRenderer>();
		});
		dropper.With<Dropper>(d => d.hints = new[] { hint });
		GameObject bandage = Tool(tray, "bandage", true, m => m.isLastTool = true);
		bandage.With<Eye_Bandage>(b => b.hint = hint);
		tm.tools = new[] { ice, torch, glass, tweezer, injection, dropper, bandage };
		// Only the ice starts active; the manager is expected to bring in the later tools.
		ice.SetActive(true);

		Drop(ice, iceAt.transform.position);
		Assert.Equal(iceAt.transform, ice.transform.parent);
		Until(() => tm.tool_no == 1);

		Drop(torch, torchAt.transform.position);
		Until(() => tm.tool_no == 2);
		Assert.True(torchOn.enabled);

		Drop(glass, glassAt.transform.position);
		Until(() => tm.tool_no == 3);
		Assert.True(zoom.activeSelf && !chr.activeSelf);
		Assert.False(redEye.activeSelf);

		Drop(tweezer, tweezerAt.transform.position);
		Until(() => tm.tool_no == 4);
		Assert.True(tissue2.enabled && !tissue1.enabled);
		Assert.Equal(tweezer.transform, tissue2.transform.parent);

		Drop(injection, boilAt.transform.position);
		// The injection needs time to settle on the boil and tag its syringe MoveToolTag before a
		// tap counts as the injection.
		Engine.Run(0.6f);
		Assert.Equal(boilAt.transform, injection.transform.parent);
		Assert.Equal("MoveToolTag", syringe.tag);
		World.Tap(injection);
		Until(() => tm.tool_no == 5);
		Assert.Equal(Vector3.one, pearl.transform.localScale);
		Assert.Equal(Vector3.zero, boilAt.transform.GetChild(0).localScale);

		Drop(dropper, pearl.transform.position);
		Assert.Equal(pearl.transform, pipette.transform.parent);
		Engine.Run(0.3f);
		// Two taps are needed: the first halves the pearl's alpha and tags the pipette again, and
		// the second takes it to near 0 and returns the pipette to the dropper.
		World.Tap(pipette);
		Until(() => pipette.tag == "MoveToolTag");
		Assert.True(Math.Abs(pearl.GetComponent<SpriteRenderer>().color.a - 0.5f) < 0.01f);
		World.Tap(pipette);
		Until(() => tm.tool_no == 6);
		Assert.True(pearl.GetComponent<SpriteRenderer>().color.a < 0.01f);
		Assert.Equal(dropper.transform, pipette.transform.parent);

		Drop(bandage, bandageAt.transform.position);
		Assert.True(bandageAt.GetComponent<SpriteRenderer>().enabled);
		// The head pref flips first; the extra 1.1 seconds let the well-done panel slide to y 0.
		Until(() => MyUtils.GetBool(MyConstants.HEAD_PLAYED));
		Engine.Run(1.1f);
		Assert.True(Math.Abs(wellDone.transform.localPosition.y) < 0.01f);

		TapWellDone(wellDone, 2);
	}
}
