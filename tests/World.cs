// Test helpers: build what a scene would hold and drive the engine stand-in's frames and mouse.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	static World() { PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "hospital-test-prefs"); }

	/// A clean world: no objects, clean prefs, no ads recorded, no resize set, a 1280x720 screen and a main camera.
	public static Camera Reset()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		ConsoliAds.Reset();
		MyConstants.RESIZE_DIFF = 0;
		Engine.SetScreen(1280, 720);
		Engine.SetBuildOrder("Splash", "MainMenu");
		return MainCamera();
	}

	/// Makes scene active as a load would, keeping (or building) the splash's persistent objects,
	/// and gives it its own main camera.
	public static void Load(string scene)
	{
		Engine.LoadFirstScene(scene);
		if (SoundController._SC == null) Persistent();
		MainCamera();
	}

	static Camera MainCamera()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	/// The persistent SoundController a splash scene holds, with an AudioSource for each track.
	public static SoundController Sound()
	{
		GameObject g = Obj("SoundController");
		return g.With<SoundController>(s =>
		{
			foreach (var f in typeof(SoundController).GetFields())
				if (f.FieldType == typeof(AudioSource)) f.SetValue(s, g.AddComponent<AudioSource>());
		});
	}

	/// The splash scene's persistent helpers: SoundController, AdsController and Fade (with its Image).
	public static void Persistent()
	{
		Sound();
		Obj("AdsController").With<AdsController>();
		Obj("Fade").With<UnityEngine.UI.Image>().gameObject.With<Fade>();
	}

	public static GameObject Obj(string name, GameObject parent = null, Vector3 local = default(Vector3))
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = local;
		return g;
	}

	/// An object with a sprite and a box collider, as a tappable or draggable sprite in a scene.
	public static GameObject Sprite(string name, GameObject parent = null, Vector3 local = default(Vector3), bool trigger = false)
	{
		GameObject g = Obj(name, parent, local);
		g.AddComponent<SpriteRenderer>().sprite = Resources.Load<UnityEngine.Sprite>(name);
		g.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return g;
	}

	public static T With<T>(this GameObject g, Action<T> wire = null) where T : Component
	{
		T c = g.AddComponent<T>();
		wire?.Invoke(c);
		return c;
	}

	public static Vector2 ScreenOf(Vector3 world)
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
		return new Vector2((world.x - c.x + w) / (2 * w) * Screen.width, (world.y - c.y + h) / (2 * h) * Screen.height);
	}

	public static void Tap(GameObject g) { Engine.Tap(ScreenOf(g.transform.position)); }

	/// Presses on from, moves in a few frames to the world point to, and optionally releases there.
	public static void Drag(GameObject from, Vector3 to, bool release = true)
	{
		Vector2 a = ScreenOf(from.transform.position), b = ScreenOf(to);
		Engine.Press(a);
		for (int i = 1; i <= 5; i++) Engine.Move(a + (b - a) * (i / 5f));
		Engine.Step();
		if (release) Engine.Release();
	}
}
