// Small working replacement for the parts of the NGUI plug-in the game uses: the tweeners
// (UITweener with TweenScale, TweenPosition, TweenRotation), UIPopupList, Localization,
// EventDelegate and NGUITools.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1;
	float factor, direction = 1;

	public void PlayForward() { direction = 1; enabled = true; }
	public void PlayReverse() { direction = -1; enabled = true; }

	void Update()
	{
		factor += direction * (duration > 0 ? Time.deltaTime / duration : 1);
		bool end = false;
		if (style == Style.Loop) { if (factor > 1) factor -= (float)Math.Floor(factor); }
		else if (style == Style.PingPong)
		{
			if (factor > 1) { factor = 2 - factor; direction = -1; }
			else if (factor < 0) { factor = -factor; direction = 1; }
		}
		else if (factor >= 1 || factor <= 0) { factor = Mathf.Clamp01(factor); end = true; }
		Sample(factor);
		// A Once tween turns itself off at its end.
		if (end) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.LerpUnclamped(from, to, f); }
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selected;

	/// Setting a new value notifies onChange, with current set to this list.
	public string value
	{
		get { return selected; }
		set
		{
			if (selected == value) return;
			selected = value;
			UIPopupList before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

/// Languages come from a CSV whose first row is "KEY,Language1,Language2,..."; the choice is kept
/// in the "Language" pref.
public static class Localization
{
	static string[] languages;

	public static string[] knownLanguages { get { return languages; } }

	public static void LoadCSV(string text)
	{
		string header = text.Split('\n')[0].Trim();
		string[] cells = header.Split(',');
		languages = new string[cells.Length - 1];
		Array.Copy(cells, 1, languages, 0, languages.Length);
	}

	public static string language
	{
		get
		{
			string saved = PlayerPrefs.GetString("Language");
			if (saved != "" || languages == null || languages.Length == 0) return saved;
			return languages[0];
		}
		set
		{
			if (languages != null && Array.IndexOf(languages, value) >= 0) PlayerPrefs.SetString("Language", value);
		}
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}
