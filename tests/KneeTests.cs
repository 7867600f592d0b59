// The Knee level (UI tools on a sliding tray, canvas scaled to world units) from the tap to well done.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds the whole Knee level in code under a canvas scaled by 0.01, so 100 canvas units make one
/// world unit. The test then plays every tool by calling each script's drag and press methods
/// directly, alongside Engine mouse events.
/// </summary>
public class KneeTests
{
	/// <summary>
	/// Build assigns these, and the helpers that use them (H, Img, Spot, Tool) work only while or
	/// after Build runs.
	/// </summary>
	static GameObject canvas, knee, tray;

	static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, float box = 0, bool trigger = true)
	{
		GameObject g = World.Obj(name, parent, new Vector3(x, y, 0));
		g.AddComponent<RectTransform>();
		g.AddComponent<Image>();
		// A positive box adds a square collider of that side, a trigger unless trigger is false as
		// it is for tools; with box 0 there is no collider.
		if (box > 0) { BoxCollider2D c = g.AddComponent<BoxCollider2D>(); c.size = new Vector2(box, box); c.isTrigger = trigger; }
		return g;
	}
	static Image I(GameObject g) { return g.GetComponent<Image>(); }
	/// <summary>
	/// Returns its argument so it can be chained inside builders.
	/// </summary>
	static GameObject Off(GameObject g) { g.SetActive(false); return g; }
	static GameObject H() { return Off(Ui("hint", canvas)); }
	static Image Img(string name, float sx, float fill) { Image i = I(Ui(name, knee)); i.transform.localScale = new Vector3(sx, 1, 1); i.fillAmount = fill; return i; }
	/// A drop spot: a trigger with its hint picture as child 0.
	static GameObject Spot(string name, float x, float y, GameObject parent = null) { GameObject s = Ui(name, parent ?? knee, x, y, 100); Ui("hint", s); return s; }
	/// A tray tool: tray picture, collider and script; child 0 the picture shown while dragged.
	static GameObject Tool<T>(Action<T> wire = null) where T : Component
	{
		// Tools are named after their script type, so Find can look them up later, for example
		// G1_D_LowerClip.
		GameObject t = Ui(typeof(T).Name, tray, 0, 0, 100, false);
		Ui("moving", t);
		t.With(wire);
		return t;
	}
	static GameObject Moving(GameObject tool) { return tool.transform.GetChild(0).gameObject; }
	/// <summary>
	/// Adds a named picture under the tool's moving art, hidden when on is false.
	/// </summary>
	static GameObject In(GameObject tool, string name, bool on = true) { GameObject g = Ui(name, Moving(tool)); g.SetActive(on); return g; }
	static ParticleSystem Ps() { return World.Obj("particles", canvas).With<ParticleSystem>(); }

	static ToolsManager_knee Build(out Button kneeTap, out Button done)
	{
		canvas = World.Obj("Canvas");
		canvas.transform.localScale = Vector3.one * 0.01f;
		// The character view has its knee picture, a hidden bandage shown at the end, and a hidden
		// zoom background.
		GameObject chr = World.Obj("Char", canvas), kneeImg = Ui("Knee", chr), onChar = Off(Ui("bandage_onChar", chr)), bg = Off(Ui("zoom_bg", canvas));
		kneeImg.tag = "KneeTag";
		Ui("hint", kneeImg);
		knee = Ui("zoom_knee", canvas);
		tray = World.Obj("BottomTray", canvas, new Vector3(800, -420, 0));
		GameObject hand = World.Obj("hand_tray", canvas);
		// The hand tray's tween starts disabled.
		hand.With<TweenPosition>().enabled = false;

		// The marker line and cut start full width but empty, while the wound and mask start full
		// but zero wide; the forceps must widen the wound to x 1.
		Image markerline = Img("markerline", 1, 0), cut = Img("cut", 1, 0), wound = Img("openwound", 0, 1), mask = Img("mask", 0, 1);
		GameObject upperCut = Ui("upper_bonecut", Ui("upper_bone", knee));
		I(upperCut).enabled = false;
		string[] rows = { "MarkerCollider KnifeCollider StickCollider forcepColl_right forcepColl_left", "GrinderCollider_lower LowerBone TweezerCollider UpperBone GrinderCollider_upper",
			"InjectionCollider_lower DropperCollider_lower - DropperCollider_upper InjectionCollider_upper" };
		// Three rows of five names form a grid, with "-" leaving a cell empty; each spot lands at
		// x = -300 + 150*i and y = 250 - 150*r, so TweezerCollider (row 1, cell 2) sits at (0,
		// 100).
		for (int r = 0; r < 3; r++)
			for (int i = 0; i < 5; i++)
				if (rows[r].Split(' ')[i] != "-") Spot(rows[r].Split(' ')[i], -300 + 150 * i, 250 - 150 * r);
		Collider2D collUpper = Find("GrinderCollider_upper").GetComponent<Collider2D>();
		// The upper grinder spot starts with its collider off.
		collUpper.enabled = false;
		// The medicine picture under its spot starts at zero scale.
		Ui("medicine", Ui("MedicineCollider", knee, 0, -50, 100), 0, 0, 100).transform.localScale = Vector3.zero;
		// Seven stitch spots run from x -300 to 300 in steps of 100; each has a hidden stitch
		// picture as child 0 and a mark as child 1.
		for (int i = 0; i < 7; i++)
		{
			GameObject s = Ui("stitch_" + i, knee, -300 + 100 * i, -200, 60);
			s.tag = "NeedleColliderTag";
			Off(Ui("stitch", s)); Ui("mark", s);
		}
		GameObject bandageSpots = World.Obj("BandageColliders", knee);
		// The bandage picture starts at zero height, and the group of bandage spots stays off
		// until the needle turns it on.
		Ui("bandage", Spot("BandageCollider", 450, -50, bandageSpots)).transform.localScale = new Vector3(1, 0, 1);
		Off(bandageSpots);

		// The forceps are built by hand rather than with Tool: two hidden halves with solid
		// 100-unit colliders, each told about both halves and the wound and mask images.
		GameObject forcep = Ui("Forcep", tray), right = Off(Ui("forcep_right", forcep, 0, 0, 100, false)), left = Off(Ui("forcep_left", forcep, 0, 0, 100, false));
		foreach (GameObject half in new[] { right, left })
			half.With<G1_D_ForcepCollision>(f => { f.f_left = left; f.f_right = right; f.openwound_img = wound; f.mask_img = mask; });
		forcep.With<G1_D_Forcep>(f => { f.forcep_right = right; f.forcep_left = left; f.movingCollider = new[] { right.GetComponent<Collider2D>(), left.GetComponent<Collider2D>() }; });
		GameObject grinder = Tool<G1_D_Grinder>(g =>
		{
			g.lower_bonepiece = Ui("lower", knee); g.upper_bonepiece = Ui("upper", knee); g.upper_bonecut = upperCut; g.cutter_location = "Knee/cutter_"; g.coll_upper = collUpper; g.boneParticles = Ps();
			Moving(g.gameObject).With<TweenScale>().enabled = false;
			In(g.gameObject, "cutter");
		});
		// Tool 9 (the injection) arms the stick that closes the knee and brings tool 10; tools 3, 6
		// and 8 keep the stick and the two clips, left in the knee, shown.
		GameObject[] tools = {
			Tool<G1_D_Marker>(m => m.markerline_img = markerline), Tool<G1_D_Knife>(k => k.cut_image = cut),
			Tool<G1_D_Stick>(s => { s.tissue = Ui("tissue", knee); In(s.gameObject, "stick_inpos", false).With<TweenScale>().enabled = false; }),
			forcep, grinder, Tool<G1_D_LowerClip>(), grinder, Tool<G1_D_UpperClip>(),
			Tool<G1_D_Tweezer>(t => { t.knee_cap = Ui("knee_cap", knee); t.hand_tray = hand; In(t.gameObject, "closed", false); }),
			Tool<G1_D_Injection>(j => { j.injection_1 = I(In(j.gameObject, "f1")); j.injection_2 = I(In(j.gameObject, "f2")); j.injection_3 = I(In(j.gameObject, "f3")); }),
			Tool<G1_D_Needle>(n => n.bandage_colliders = bandageSpots),
			Tool<G1_D_Dropper>(d => { In(d.gameObject, "pressed", false); (d.drop = In(d.gameObject, "drop")).transform.localScale = Vector3.zero; }),
			Tool<G1_D_Medicine>(m => { m.medicinePartices = Ps(); I(Ui("cap", m.gameObject)).enabled = false; }),
			Tool<G1_D_Cotton>(), Tool<G1_D_Bandage>(b => b.bandage_onChar = onChar) };
		// Every public field containing "hint" on any script under the canvas, inactive ones too,
		// gets a fresh hidden hint: a GameObject field gets one object, and any other field gets a
		// one-element array. The managers made below are not under the canvas and get none.
		foreach (MonoBehaviour m in canvas.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (System.Reflection.FieldInfo f in m.GetType().GetFields())
				if (f.Name.Contains("hint")) f.SetValue(m, f.FieldType == typeof(GameObject) ? H() : new[] { H() });
		// All tools and the zoomed knee start hidden, so the knee tap and the manager bring them
		// in.
		foreach (GameObject t in tools) Off(t);
		Off(knee);
		// The well-done panel starts 1000 units up; the test checks it at the origin at the end.
		GameObject wellDone = Ui("WellDone", canvas, 0, 1000);
		done = Ui("Done", wellDone).AddComponent<Button>();
		ToolsManager_knee tm = World.Obj("ToolsManager").With<ToolsManager_knee>(t =>
		{
			t.tray = tray; t.tools = tools; t.toolParticles = Ps(); t.FinishParticles = Ps(); t.wellDone = wellDone; t.nextGameplayPref = MyConstants.RIB_PLAYED;
		});
		KneeSurgery_Manager km = World.Obj("KneeSurgery_Manager").With<KneeSurgery_Manager>(k => { k.myChar = chr; k.zoom_bg = bg; k.zoom_knee = knee; });
		kneeTap = kneeImg.AddComponent<Button>();
		// The knee tap passes the knee picture itself to ZoomKnee.
		kneeTap.onClick.AddListener(() => km.ZoomKnee(kneeImg));
		done.onClick.AddListener(tm.DoneClick);
		return tm;
	}

	static Vector2 At(GameObject g) { return World.ScreenOf(g.transform.position); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Of<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// Presses on the tool, begins its drag, moves it onto a spot (by name) or point, lets go, waits.
	static void Drop(dynamic tool, object to, float wait, Action picked = null)
	{
		Engine.Press(At(((Component)tool).gameObject));
		tool.BeginDrag();
		picked?.Invoke();
		Engine.Move(World.ScreenOf(to is string s ? Find(s).transform.position : (Vector3)to));
		tool.Drag();
		Engine.Step();
		Engine.Release();
		tool.EndDrag();
		Engine.Run(wait);
	}
	/// A downward stroke on g, one pixel a frame, calling the event method each frame.
	static void Stroke(GameObject g, int frames, Action call, float wait)
	{
		Vector2 p = At(g);
		Engine.Press(p);
		// Each move is measured from the start point, so after 150 frames the cursor sits 149
		// pixels below it.
		for (int i = 0; i < frames; i++) { Engine.Move(p - new Vector2(0, i)); call(); }
		Engine.Release();
		Engine.Run(wait);
	}
	static void Press(GameObject g, Action call, float wait) { Engine.Press(At(g)); call(); Engine.Release(); Engine.Run(wait); }

	[Fact]
	public void KneeIsTreatedFromTheTapToWellDoneWithOneMissedMedicineDrop()
	{
		World.Reset();
		World.Load("Knee");
		ToolsManager_knee tm = Build(out Button kneeTap, out Button done);
		// One frame runs before the tap.
		Engine.Step();
		Engine.Click(kneeTap);
		Engine.Run(4.5f);
		// 4.5 seconds after the tap, the tray must have slid in to x 0.
		Assert.Equal(0f, tray.transform.localPosition.x, 1);

		var marker = Of<G1_D_Marker>();
		Drop(marker, "MarkerCollider", 0);
		Stroke(marker.gameObject, 150, marker.Marker_Drag, 2.5f);
		var knife = Of<G1_D_Knife>();
		Drop(knife, "KnifeCollider", 0);
		Stroke(knife.gameObject, 160, knife.KnifeDrag, 2.5f);
		var stick = Of<G1_D_Stick>();
		Drop(stick, "StickCollider", 0.5f);
		// The stick is stroked on its in-position picture, which only exists once the stick was
		// dropped.
		Stroke(Find("stick_inpos"), 3, stick.JhilriDrag, 2.5f);
		var forcep = Of<G1_D_Forcep>();
		Drop(forcep, "forcepColl_right", 1);
		Drop(forcep, "forcepColl_left", 2.5f);
		Assert.Equal(1f, Find("openwound").transform.localScale.x, 3);

		var grinder = Of<G1_D_Grinder>();
		Drop(grinder, "GrinderCollider_lower", 5);
		Drop(Of<G1_D_LowerClip>(), "LowerBone", 2.5f);
		Drop(grinder, "GrinderCollider_upper", 7);
		Assert.True(I(Find("upper_bonecut")).enabled);
		Drop(Of<G1_D_UpperClip>(), "UpperBone", 2.5f);
		Drop(Of<G1_D_Tweezer>(), "TweezerCollider", 3.5f);
		// The tools left in the knee stay shown while later tools come in.
		Assert.True(Find("G1_D_LowerClip") != null && Find("G1_D_UpperClip") != null && Find("stick_inpos") != null);
		var injection = Of<G1_D_Injection>();
		// Each of the two injection spots takes a drop, then a press that fires InjectPatient.
		foreach (string spot in new[] { "InjectionCollider_lower", "InjectionCollider_upper" })
		{
			Drop(injection, spot, 0.5f);
			Press(injection.gameObject, injection.InjectPatient, 3);
		}
		// After tool 9 the tray stays away until the stick closes the knee.
		Assert.Equal(10, tm.tool_no);
		// The tray still sits at its starting x of 800 here.
		Assert.Equal(800f, tray.transform.localPosition.x, 1);
		Stroke(Find("stick_inpos"), 3, stick.JhilriDrag, 3.5f);
		// The second stick stroke moves the tissue back to x 0.
		Assert.Equal(0f, Find("tissue").transform.localPosition.x, 1);

		var needle = Of<G1_D_Needle>();
		// Each stitch waits one second, and the last waits three for the bandage spots to open.
		for (int i = 0; i < 7; i++) Drop(needle, "stitch_" + i, i < 6 ? 1 : 3);
		var dropper = Of<G1_D_Dropper>();
		foreach (string spot in new[] { "DropperCollider_lower", "DropperCollider_upper" })
		{
			Drop(dropper, spot, 0);
			// Two press-and-release taps per dropper spot, then two seconds before moving on.
			for (int i = 0; i < 2; i++) Press(dropper.gameObject, () => { dropper.DropperPress(); dropper.DropperUnpress(); }, 1.2f);
			Engine.Run(2);
		}
		var medicine = Of<G1_D_Medicine>();
		GameObject bottle = Moving(medicine.gameObject);
		// The first medicine drop goes to a point off its spot, and the bottle art must then be
		// hidden.
		Drop(medicine, new Vector3(-6, 0, 0), 0.5f);
		Assert.False(bottle.activeSelf);
		// After the missed drop the bottle is picked up again.
		Drop(medicine, "MedicineCollider", 3, () => Assert.True(bottle.activeSelf && !I(medicine.gameObject).enabled));
		var cotton = Of<G1_D_Cotton>();
		Engine.Press(At(cotton.gameObject));
		cotton.BeginDrag();
		// Fifteen rubs swing the cotton between the medicine picture and a point 2 units below the
		// origin.
		for (int i = 0; i < 15; i++)
		{
			Engine.Move(At(Find("medicine"))); cotton.Drag();
			Engine.Move(World.ScreenOf(new Vector3(0, -2, 0))); cotton.Drag();
		}
		Engine.Release();
		cotton.EndDrag();
		Engine.Run(2.5f);
		Drop(Of<G1_D_Bandage>(), "BandageCollider", 7.5f);

		// The well-done panel has reached the origin and the knee view is gone, while the
		// character's bandage exists.
		Assert.Equal(Vector3.zero, tm.wellDone.transform.localPosition);
		Assert.True(Find("bandage_onChar") != null && !knee.activeSelf);
		// The level also sets the gameplay count to 4 and the rib pref, and plays the good-job
		// sound.
		Assert.Equal(4, MyUtils.GetInt(MyConstants.GAMEPLAY_NO));
		Assert.True(MyUtils.GetBool(MyConstants.RIB_PLAYED));
		Assert.True(SoundController._SC._goodJob.isPlaying);
		Engine.Click(done);
		Engine.Run(1.5f);
		// After Done, ad 4 is among those shown and the selection screen is loaded.
		Assert.Contains(4, ConsoliAds.Instance.shown);
		Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
	}
}
