/*
 * Plays the Head burn scene from the patient tap to the selection screen. It builds Image objects
 * and trigger spots under the canvas and adds each spot's hint arrow to the static hints list in
 * build order, so the manager's hints array lines up with the tools. Each tray tool carries an
 * FSurgery_ToolMove1 whose BeginDrag, Drag and EndDrag the test calls itself, alongside the Engine
 * mouse events. Fixed waits let each script's timed effects finish before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// The Head (burn) scene: a canvas at scale 1/72, so its units are the 1280x720 screen's pixels.
/// Tools, in the order the code implies: Cotton, Laser, Tweezer, Skin, Glue, Stitch (tools[5]),
/// Bandage (tools[6]). hints[i] is the arrow on tool i's wound, which that tool's script hides
/// when done; hints 5-14 are the ten stitch spots' open art and hint 15 the bandage arrow.
public class HeadTests
{
	/// <summary>
	/// Shared by Hint and the test; it is replaced at the start of the test, so arrows from an
	/// earlier run never carry over.
	/// </summary>
	static List<GameObject> hints;

	static GameObject Ui(string name, GameObject parent, float x, float y, bool active = true)
	{
		// Positions are local canvas units; at the canvas scale of 1/72, x 72 is one world unit.
		GameObject g = World.Obj(name, parent, new Vector3(x, y, 0));
		g.AddComponent<Image>();
		g.SetActive(active);
		return g;
	}

	static GameObject Spot(string name, GameObject parent, float x, float y)
	{
		GameObject g = Ui(name, parent, x, y);
		BoxCollider2D c = g.AddComponent<BoxCollider2D>();
		// A 60 by 60 canvas-unit trigger, so a dragged tool's collider can overlap it without a
		// physical hit.
		c.size = new Vector2(60, 60);
		c.isTrigger = true;
		return g;
	}

	static GameObject Hint(GameObject spot)
	{
		// The arrow sits 40 units above its spot and starts hidden.
		GameObject h = Ui("hint", spot, 0, 40, false);
		hints.Add(h);
		return h;
	}

	/// A tray tool: its tray image, a collider off until dragged, the moving art as child 0.
	static GameObject Tool<T>(GameObject tray, string name, float y, System.Action<T> wire = null) where T : Component
	{
		// Tools start inactive with their collider off, so nothing can be dragged before the
		// manager hands it out.
		GameObject t = Ui(name, tray, 0, y, false);
		t.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		t.GetComponent<BoxCollider2D>().enabled = false;
		Ui(name + "_moving", t, 0, 0, false);
		// The return position matches the tray slot the tool was built at.
		t.With<FSurgery_ToolMove1>(m => m.returnPosition = new Vector3(0, y, 0));
		t.With(wire);
		return t;
	}

	/// The scene's event trigger: BeginDrag on press, Drag on each move, EndDrag on release.
	static void DragTo(GameObject tool, GameObject target, int rubs = 0)
	{
		FSurgery_ToolMove1 m = tool.GetComponent<FSurgery_ToolMove1>();
		Engine.Press(World.ScreenOf(tool.transform.position));
		m.BeginDrag();
		// The loop runs rubs + 1 times: the first pass only arrives on the target, and each later
		// pass dips 2 units below and comes back; with rubs 11 there are 12 arrivals and 11 dips.
		for (int i = 0; i <= rubs; i++)
		{
			if (i > 0) Move(m, target.transform.position + new Vector3(0, -2, 0));
			Move(m, target.transform.position);
		}
		// The mouse is released before EndDrag is called, matching the press-then-BeginDrag order
		// at the start.
		Engine.Release();
		m.EndDrag();
	}

	static void Move(FSurgery_ToolMove1 m, Vector3 world)
	{
		Engine.Move(World.ScreenOf(world));
		m.Drag();
		// One frame is stepped per position, so each move is handled before the next one.
		Engine.Step();
	}

	[Fact]
	public void BurnTreatmentPlaysFromThePatientToWellDoneAndBackToSelection()
	{
		World.Reset();
		World.Load("Head");
		hints = new List<GameObject>();
		GameObject canvas = World.Obj("Canvas");
		// With this scale, the pixel sizes used for spots and tray positions match the 1280x720
		// screen.
		canvas.transform.localScale = Vector3.one / 72f;

		GameObject character = World.Obj("CharacterScene", canvas);
		GameObject patient = Ui("Patient", character, 0, 0);
		World.Obj("hand_hint", character);
		GameObject injury = Ui("head_injury", character, 0, 150);
		GameObject newSkin = Ui("new_skin", character, 0, 150, false);

		GameObject zoom = World.Obj("ZoomScene", canvas);
		Image medicine = Spot("CottonCollider", zoom, -200, 150).GetComponent<Image>();
		// The medicine spot starts fully transparent; the cotton rubs are expected to raise its
		// alpha to 1.
		medicine.color = new Color(1, 1, 1, 0);
		Hint(medicine.gameObject);
		GameObject fireman = World.Obj("fireman_zoom", zoom);
		GameObject laserCut = Spot("LaserCollider", fireman, -50, 150);
		// The laser cut starts empty and the laser must fill it to 1.
		laserCut.GetComponent<Image>().fillAmount = 0;
		Hint(laserCut);
		GameObject tweezerSpot = Spot("TweezerCollider", fireman, 100, 150);
		GameObject tissue = Ui("damaged_tissue", tweezerSpot, 0, 0, false);
		GameObject underneath = Ui("tissue_underneath", tweezerSpot, 0, 0, false);
		Hint(tweezerSpot);
		GameObject skinSpot = Spot("SkinCollider", fireman, 250, 150);
		Hint(skinSpot);
		Ui("skin", skinSpot, 0, 0, false);
		GameObject glueSpot = Spot("GlueCollider", fireman, 400, 150);
		GameObject glue = Ui("glue", glueSpot, 0, 0);
		glue.transform.localScale = Vector3.zero;
		Hint(glueSpot);
		GameObject sew = World.Obj("SewCollider", fireman);
		GameObject[] stitches = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			stitches[i] = Spot("Stitch" + i, sew, -500, 320 - 75 * i);
			stitches[i].tag = "StitchColliderTag";
			Hint(stitches[i]);
			Ui("sewed", stitches[i], 0, 0).GetComponent<Image>().enabled = false;
		}
		// The fireman art and the zoom view start hidden; the patient tap shows the zoom, and the
		// cotton reveals the fireman.
		fireman.SetActive(false);
		zoom.SetActive(false);
		// Built last so its arrow is hints[15].
		GameObject bandageSpot = Spot("BandageCollider", character, 0, 150);
		Image bandage = Ui("bandage", bandageSpot, 0, 0).GetComponent<Image>();
		bandage.fillAmount = 0;
		Hint(bandageSpot);
		bandageSpot.SetActive(false);

		// The tray starts 800 units to the right and is checked at x 0 once the zoom view opens.
		GameObject tray = World.Obj("BottomTray", canvas, new Vector3(800, -300, 0));
		GameObject[] tools = {
			Tool<FSurgery_Cotton>(tray, "Cotton", 30, c => c.fireman_zoom = fireman),
			Tool<FSurgery_laser>(tray, "Laser", 22),
			Tool<F_Surgery_Tweezer>(tray, "Tweezer", 0, t => { t.laser_cut = laserCut; t.damaged_tissue = tissue; t.tissue_underneath = underneath; }),
			Tool<F_Surgery_Skin>(tray, "Skin", 0),
			Tool<F_Surgery_Glue>(tray, "Glue", 0, g => g.glue = glue),
			Tool<F_Surgery_Stitch>(tray, "Stitch", 45, s => { s.sew_collider = sew; s.bandageCollider = bandageSpot; s.head_injury = injury; s.new_skin = newSkin; }),
			Tool<F_Surgery_Bandage>(tray, "Bandage", 45, b => b.bandage = bandage),
		};
		// An Animation is added to the laser's moving art so the test can check that a "Laser"
		// clip was played.
		Animation laserAnim = tools[1].transform.GetChild(0).gameObject.AddComponent<Animation>();
		// Gives the tweezer's moving art a hidden in-position picture.
		Ui("tweezer_inposition", tools[2].transform.GetChild(0).gameObject, 0, 0).GetComponent<Image>().enabled = false;

		GameObject welldone = World.Obj("WellDone", canvas, new Vector3(0, 800, 0));
		Button done = World.Obj("Done", welldone).With<Button>();
		FE_FSurgery_Manager manager = World.Obj("FSurgeryManager").With<FE_FSurgery_Manager>(m =>
		{
			m.tools = tools; m.hints = hints.ToArray(); m.welldone = welldone; m.bottom_tray = tray;
			m.FinishParticles = World.Obj("FinishParticles").With<ParticleSystem>();
			// The manager is expected to set this knee pref once the bandage finishes, and the
			// test checks it.
			m.nextGameplayPref = MyConstants.KNEE_PLAYED;
		});
		done.onClick.AddListener(manager.DoneClick);
		SwitchScene switcher = World.Obj("SwitchScene").With<SwitchScene>(s => { s.CharaterScene = character; s.ZoomScene = zoom; });
		patient.With<Button>().onClick.AddListener(switcher.SwitchtoZoom);
		Engine.Run(0.5f);

		Engine.Click(patient.GetComponent<Button>());
		// The hand hint must be destroyed on the tap, not just hidden, since Find has to return
		// null.
		Assert.Null(GameObject.Find("hand_hint"));
		Engine.Run(3.5f);
		Assert.False(character.activeSelf);
		Assert.True(zoom.activeSelf);
		Assert.Equal("MoveToolTag", tools[0].tag);
		Assert.Equal(0, tray.transform.localPosition.x, 3);

		// Eleven extra rubs give the cotton twelve passes over the medicine spot.
		DragTo(tools[0], medicine.gameObject, 11);
		Assert.True(medicine.color.a >= 1);
		Assert.False(hints[0].activeSelf);
		Engine.Run(4.2f);
		Assert.True(fireman.activeSelf);
		Assert.False(tools[0].activeSelf);
		Assert.True(tools[1].activeSelf);

		DragTo(tools[1], laserCut);
		Engine.Run(7f);
		Assert.Equal(1f, laserCut.GetComponent<Image>().fillAmount);
		Assert.Contains("Laser", laserAnim.played);

		DragTo(tools[2], tweezerSpot);
		Engine.Run(4.2f);
		Assert.False(laserCut.activeSelf);
		Assert.True(underneath.activeSelf);
		Assert.False(tissue.activeSelf);

		DragTo(tools[3], skinSpot);
		Engine.Run(3f);
		// The skin spot's child 0 is its hint arrow, so child 1 is the skin picture the tool
		// reveals.
		Assert.True(skinSpot.transform.GetChild(1).gameObject.activeSelf);

		DragTo(tools[4], glueSpot);
		Engine.Run(4.2f);
		Assert.Equal(Vector3.one, glue.transform.localScale);
		// The glue step is what brings the stitch tool in.
		Assert.True(tools[5].activeSelf);

		foreach (GameObject spot in stitches)
		{
			DragTo(tools[5], spot);
			Engine.Run(1f);
			// Child 1 of each stitch spot is its sewed picture, since child 0 is the hint arrow.
			Assert.True(spot.transform.GetChild(1).GetComponent<Image>().enabled);
		}
		// After the tenth stitch the scene returns to the character view and swaps the injury for
		// new skin.
		Engine.Run(2.5f);
		Assert.True(character.activeSelf);
		Assert.False(zoom.activeSelf);
		Assert.True(newSkin.activeSelf);
		Assert.False(injury.activeSelf);
		Assert.True(tools[6].activeSelf);

		DragTo(tools[6], bandageSpot);
		Engine.Run(5.2f);
		Assert.Equal(1f, bandage.fillAmount);
		Assert.Equal(0, welldone.transform.localPosition.y, 3);
		Assert.True(MyUtils.GetBool(MyConstants.KNEE_PLAYED));
		Assert.True(SoundController._SC._goodJob.isPlaying);

		Engine.Click(done);
		Engine.Run(0.3f);
		// After Done the gameplay count is 3, the ad list holds 4, and the selection screen is
		// loaded.
		Assert.Equal(3, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.Equal(new List<int> { 4 }, ConsoliAds.Instance.shown);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
	}
}
