// Stand-in for UnityEngine.UI's Image and Button, and the UnityEvent a button's onClick holds.
// State only: an Image keeps its sprite, colour, fill and the alpha that CrossFadeAlpha fades.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class CanvasRenderer : Component
	{
		internal float alpha = 1, from, to, fadeTime, fadeDuration;
		public float GetAlpha() { return alpha; }
		internal void Tick(float dt)
		{
			if (fadeTime >= fadeDuration) return;
			fadeTime += dt;
			alpha = fadeTime >= fadeDuration ? to : from + (to - from) * fadeTime / fadeDuration;
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		// Fades the drawn alpha (not color) to alpha over duration seconds; 0 sets it at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CanvasRenderer r = canvasRenderer;
			r.from = r.alpha; r.to = alpha; r.fadeTime = 0; r.fadeDuration = duration;
			if (duration <= 0) r.alpha = alpha;
			else if (!Engine.fades.Contains(r)) Engine.fades.Add(r);
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float _fillAmount = 1;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
