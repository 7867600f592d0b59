// Stand-in for Unity's built-in components. They keep state only: nothing is drawn, heard or
// simulated, beyond the camera's screen mapping and the colliders' boxes used for touches and
// triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public string playing;
		public void Play(string stateName) { playing = stateName; }
	}

	public class Animation : Behaviour
	{
		public List<string> played = new List<string>();
		/// <summary>
		/// True from the first Play until Stop, and every Play succeeds; in Unity isPlaying turns
		/// false when the clip finishes, and Play fails for an unknown clip.
		/// </summary>
		public bool isPlaying { get { return played.Count > 0; } }
		public bool Play() { played.Add(""); return true; }
		public bool Play(string clip) { played.Add(clip); return true; }
		public void PlayQueued(string clip) { played.Add(clip); }
		public void Stop() { played.Clear(); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Stays true until Stop, unlike Unity, where isPlaying turns false when the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static readonly List<AudioClip> clipsPlayedAtPoint = new List<AudioClip>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { clipsPlayedAtPoint.Add(clip); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Size { get { return new Vector2(0, 0); } }
		// The world box: size and offset through the transform's position and scale.
		internal bool Box(out Vector3 min, out Vector3 max)
		{
			// The box ignores the transform's rotation, which Unity's colliders follow.
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(offset);
			Vector3 half = new Vector3(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2, 0);
			min = c - half; max = c + half;
			return true;
		}
		internal virtual bool Overlaps(Collider2D other)
		{
			Box(out Vector3 a0, out Vector3 a1); other.Box(out Vector3 b0, out Vector3 b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
		}
		internal bool Contains(Vector3 p)
		{
			Box(out Vector3 a0, out Vector3 a1);
			return p.x >= a0.x && p.x <= a1.x && p.y >= a0.y && p.y <= a1.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class Rigidbody2D : Component
	{
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
			min = c - half; max = c + half;
		}
		internal bool Overlaps(Collider other)
		{
			Box(out Vector3 a0, out Vector3 a1); other.Box(out Vector3 b0, out Vector3 b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.AllObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 v) { return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z)); }
		public Ray ScreenPointToRay(Vector3 v) { return new Ray(ScreenToWorldPoint(new Vector3(v.x, v.y, 0)), new Vector3(0, 0, 1)); }
	}
}
