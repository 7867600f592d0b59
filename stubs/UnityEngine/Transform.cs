// Stand-in for Unity's Transform and RectTransform: a 2D hierarchy (rotation about z only) with
// local position, euler angles and scale, world values through the parents, and sibling order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here; Unity
		/// throws a UnityException instead.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			Siblings().Remove(this);
			parentValue = p;
			Siblings().Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localEulerAngles = p == null ? euler : euler - p.eulerAngles;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
		}
		internal List<Transform> Siblings() { return parentValue == null ? Engine.roots : parentValue.children; }

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(Siblings().Count - 1); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings();
			s.Remove(this);
			s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return parentValue == null ? localEulerAngles : parentValue.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
		}
		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + Rotate(Vector3.Scale(localScale, p), localEulerAngles.z);
			return parentValue == null ? local : parentValue.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = (parentValue == null ? w : parentValue.InverseTransformPoint(w)) - localPosition;
			p = Rotate(p, -localEulerAngles.z);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			if (degrees == 0) return v;
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			foreach (Component c in gameObject.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform t in children) t.CollectInChildren(list, includeInactive);
		}

		// AddComponent<RectTransform> replaces the plain Transform, as in Unity.
		internal void BecomeRect()
		{
			RectTransform r = new RectTransform { gameObject = gameObject, parentValue = parentValue, children = children, localPosition = localPosition, localEulerAngles = localEulerAngles, localScale = localScale };
			List<Transform> s = Siblings();
			s[s.IndexOf(this)] = r;
			foreach (Transform c in children) c.parentValue = r;
			gameObject.components[gameObject.components.IndexOf(this)] = r;
			gameObject.transform = r;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// This is simply the local x and y here; Unity measures anchoredPosition from the anchors'
		/// reference point, which matches localPosition only for some anchor setups.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
