// The engine stand-in's own host interface (not a Unity type): the host steps frames, drives the
// simulated mouse and keys, clicks UI buttons, sets the build order and clears the world.
// Within a frame: mouse messages, Start, Update, coroutines, invokes, fades, triggers, then
// destroys and a pending scene load at its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static List<Transform> roots = new List<Transform>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<CanvasRenderer> fades = new List<CanvasRenderer>();
		internal static List<(Object, Object)> contacts = new List<(Object, Object)>();
		internal static List<string> openedUrls = new List<string>();
		internal static double time;
		internal static float deltaTime;
		internal static long frame;
		internal static string pendingScene;
		static GameObject mouseTarget;
		static bool pressPending, releasePending;

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		/// Addresses given to Application.OpenURL, oldest first.
		public static IReadOnlyList<string> OpenedUrls { get { return openedUrls; } }

		/// Destroys every object and forgets time, input, scene and pending work.
		public static void Reset()
		{
			foreach (Transform t in roots.ToArray()) DestroyNow(t.gameObject);
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); fades.Clear(); contacts.Clear(); openedUrls.Clear();
			time = 0; deltaTime = 0; frame = 0; pendingScene = null; mouseTarget = null; pressPending = releasePending = false;
			Input.button = false; Input.keys.Clear(); Input.keysDown.Clear();
			Input.mousePosition = Vector3.zero;
			SceneManager.active = new Scene();
			AudioSource.clipsPlayedAtPoint.Clear();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetBuildOrder(params string[] scenes) { SceneManager.buildOrder = new List<string>(scenes); }
		/// Makes a scene active as a load would, without a frame: the host's first scene.
		public static void LoadFirstScene(string name) { pendingScene = name; EndOfFrame(); }

		public static void Run(float seconds, float dt = FrameTime)
		{
			double end = time + seconds - 1e-6;
			while (time < end) Step(dt);
		}

		public static void Press(Vector2 screen) { Input.mousePosition = screen; pressPending = true; Step(); }
		public static void Move(Vector2 screen) { Input.mousePosition = screen; Step(); }
		public static void Release() { releasePending = true; Step(); }
		public static void Tap(Vector2 screen) { Press(screen); Release(); }
		public static void TapKey(KeyCode key) { Input.keysDown.Add(key); Input.keys.Add(key); Step(); Input.keys.Remove(key); }

		/// A tap on a UI button: its onClick runs only while it is active and interactable.
		public static void Click(Button button)
		{
			if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
		}

		public static void Step(float dt = FrameTime)
		{
			frame++;
			deltaTime = dt;
			time += dt;
			MouseEvents();
			RunStarts();
			foreach (Behaviour b in ActiveBehaviours()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update", null);
			RunCoroutines();
			RunInvokes();
			foreach (CanvasRenderer r in fades.ToArray()) r.Tick(dt);
			fades.RemoveAll(r => r.destroyed || r.fadeTime >= r.fadeDuration);
			Triggers();
			EndOfFrame();
			Input.keysDown.Clear();
		}

		// ---- objects ----

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform t in roots.ToArray()) Collect(t, list);
			return list;
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			if (t.destroyed) return;
			list.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Collect(c, list);
		}
		static List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject g in AllObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Behaviour b) list.Add(b);
			return list;
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(g.transform, list);
			foreach (GameObject o in list)
			{
				if (!o.activeSelfValue) continue;
				foreach (Component c in o.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (nowActive && o.activeInHierarchy) b.Wake();
					else if (!nowActive && b.awoken)
					{
						if (b.enabled) b.OnDisabled();
						if (b is MonoBehaviour m) StopCoroutines(m, x => true);
					}
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Behaviour b && b.awoken && b.enabled) b.OnDisabled();
				List<GameObject> list = new List<GameObject>();
				Collect(g.transform, list);
				g.transform.Siblings().Remove(g.transform);
				foreach (GameObject x in list)
				{
					foreach (Component c in x.components) Forget(c);
					x.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) b.OnDisabled();
				c.gameObject.components.Remove(c);
				Forget(c);
			}
			else o.destroyed = true;
		}
		static void Forget(Component c)
		{
			if (c is Behaviour b && b.awoken) Send(b, "OnDestroy", null);
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == (object)c);
			invokes.RemoveAll(i => i.owner == (object)c);
		}

		// ---- messages ----

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name) { m = x; break; }
			return methods[(type, name)] = m;
		}

		/// Calls a method by name, converting the arguments as reflection's Invoke does.
		internal static object Call(object target, string name, object[] args)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) throw new MissingMethodException(target.GetType().Name, name);
			ParameterInfo[] ps = m.GetParameters();
			object[] a = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				a[i] = args != null && i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			try { return m.Invoke(target, a); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			return System.Convert.ChangeType(v, t);
		}

		/// Sends a message to one behaviour if it has the method; a returned IEnumerator runs as a coroutine.
		internal static void Send(Behaviour b, string name, object arg)
		{
			if (b.destroyed || Method(b.GetType(), name) == null) return;
			object r = Call(b, name, arg == null ? null : new[] { arg });
			if (r is IEnumerator e && b is MonoBehaviour m) StartCoroutine(m, e, null);
		}
		internal static void Send(GameObject g, string name, object arg, bool disabledToo)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m && (disabledToo || m.enabled)) Send(m, name, arg);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (Behaviour b in ActiveBehaviours())
					if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; any = true; Send(b, "Start", null); }
				if (!any) return;
			}
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				if (!e.MoveNext())
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y as Coroutine;
				// Only WaitForSeconds and Coroutine are waited for; any other yield,
				// WaitForEndOfFrame included, resumes on the next frame rather than at the end of
				// this one as in Unity.
				c.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0;
				c.resumeFrame = frame + 1;
				return;
			}
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || frame < c.resumeFrame || time < c.resumeAt - 1e-5 || (c.waitFor != null && !c.waitFor.done)) continue;
				if (!c.owner.gameObject.activeInHierarchy) continue;
				Advance(c);
			}
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (time < i.due - 1e-5 || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4f);
				Call(i.owner, i.method, null);
			}
		}

		// ---- mouse ----

		static void MouseEvents()
		{
			if (pressPending)
			{
				pressPending = false;
				Input.button = true;
				mouseTarget = HitUnderMouse();
				if (mouseTarget != null) Send(mouseTarget, "OnMouseDown", null, false);
			}
			else if (Input.button && mouseTarget != null && !mouseTarget.destroyed) Send(mouseTarget, "OnMouseDrag", null, false);
			if (releasePending)
			{
				releasePending = false;
				Input.button = false;
				GameObject target = mouseTarget;
				mouseTarget = null;
				if (target == null) return;
				Send(target, "OnMouseUp", null, false);
				if (HitUnderMouse() == target)
				{
					Send(target, "OnMouseUpAsButton", null, false);
					// OnClick is not a Unity message; it is sent here to the same object after
					// OnMouseUpAsButton.
					Send(target, "OnClick", null, false);
				}
			}
		}
		/// The object whose enabled collider lies under the mouse, nearest the camera.
		static GameObject HitUnderMouse()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 p = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			GameObject best = null;
			float bestZ = float.MaxValue;
			foreach (GameObject g in AllObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					bool hit = false;
					if (c is Collider2D c2 && c2.enabled) hit = c2.Contains(p);
					else if (c is Collider c3 && c3.enabled) { c3.Box(out Vector3 a, out Vector3 b); hit = p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y; }
					// The nearest hit is chosen by the object's transform z, with ties going to
					// the later object, not by where a ray from the camera meets the collider as
					// in Unity.
					if (hit && g.transform.position.z <= bestZ) { best = g; bestZ = g.transform.position.z; }
				}
			}
			return best;
		}

		// ---- triggers ----

		static void Triggers()
		{
			List<Collider2D> c2 = new List<Collider2D>();
			List<Collider> c3 = new List<Collider>();
			foreach (GameObject g in AllObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						if (c is Collider2D a && a.enabled) c2.Add(a);
						else if (c is Collider b && b.enabled) c3.Add(b);
					}
			List<(Object, Object)> now = new List<(Object, Object)>();
			// One trigger in the pair is enough here; Unity also needs a Rigidbody on one side
			// before it sends trigger messages.
			for (int i = 0; i < c2.Count; i++)
				for (int j = i + 1; j < c2.Count; j++)
					if ((c2[i].isTrigger || c2[j].isTrigger) && c2[i].Overlaps(c2[j])) Contact(c2[i], c2[j], now, "2D");
			for (int i = 0; i < c3.Count; i++)
				for (int j = i + 1; j < c3.Count; j++)
					if ((c3[i].isTrigger || c3[j].isTrigger) && c3[i].Overlaps(c3[j])) Contact(c3[i], c3[j], now, "");
			foreach ((Object, Object) pair in contacts)
			{
				if (now.Contains(pair)) continue;
				Component a = (Component)pair.Item1, b = (Component)pair.Item2;
				// A pair whose collider went away or was turned off is dropped without a message.
				if (a.destroyed || b.destroyed || !Live(a) || !Live(b)) continue;
				string suffix = a is Collider2D ? "2D" : "";
				Deliver(a, "OnTriggerExit" + suffix, b);
				Deliver(b, "OnTriggerExit" + suffix, a);
			}
			contacts = now;
		}
		static bool Live(Component c) { return ((Behaviour)c).enabled && c.gameObject.activeInHierarchy; }
		static void Contact(Component a, Component b, List<(Object, Object)> now, string suffix)
		{
			(Object, Object) key = (a, b);
			now.Add(key);
			string msg = contacts.Contains(key) ? "OnTriggerStay" + suffix : "OnTriggerEnter" + suffix;
			Deliver(a, msg, b);
			Deliver(b, msg, a);
		}
		/// To the collider's object and, when a Rigidbody2D above it owns it, to the body's object too.
		static void Deliver(Component self, string msg, Component other)
		{
			if (self.destroyed || other.destroyed) return;
			Send(self.gameObject, msg, other, true);
			// Only a Rigidbody2D ancestor is looked for, for 3D contacts too, where Unity delivers
			// to the object holding the Rigidbody.
			for (Transform t = self.transform.parent; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody2D>() != null) { Send(t.gameObject, msg, other, true); break; }
		}

		// ---- end of frame ----

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (time >= d.Value - 1e-5) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (pendingScene == null) return;
			string scene = pendingScene;
			pendingScene = null;
			foreach (Transform t in roots.ToArray()) if (!t.gameObject.keep) DestroyNow(t.gameObject);
			mouseTarget = null;
			Console.WriteLine("Scene loaded: " + scene);
			SceneManager.Activate(scene);
		}
	}
}
