/*
 * Drives the patient selection screen: saved flags choose between playing the ambulance arrival at
 * once or running a countdown with the side bar of gameplays shown. When the countdown reaches
 * zero the bar slides out and the ambulance arrives, opening the doors and scaling in the
 * stretcher item picked by the saved gameplay number. Two endless coroutines blink the ambulance
 * light and cross-fade the door lights.
 */
using UnityEngine;
using System.Collections;

public class SelectionAnimation : MonoBehaviour {

	SpriteRenderer amb_light;
	public GameObject ambulance, doors, ambulance_open;
	public GameObject strecher;
	public bool startTimer;
	public TextMesh timerText;
	public GameObject sideBar;
	public GameObject[] sideBarItems;
	public SpriteRenderer light1, light2;
	/// <summary>
	/// Seconds left on the countdown; Update subtracts frame time from it while startTimer is set.
	/// </summary>
	public float toatalTime = 60;
	int GPNo;

	void Start () {
		GPNo = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
		if (!MyUtils.GetBool (MyConstants.IS_PLAYED_ONCE))
			StartCoroutine (AmbulanceAnimation ());
		else if (MyUtils.GetBool (MyConstants.ALL_GP_PLAYED)) {
			// With int bounds Random.Range excludes the upper one, so the saved number is 0 to 7,
			// while eight side bar items are shown.
			int randomNo = Random.Range (0, 8);
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, randomNo);
			startTimer = true;
			LoadSideBarItems (8);
			StartCoroutine (MoveBarIn ());
		} else {
			startTimer = true;
			LoadSideBarItems (MyUtils.GetInt (MyConstants.GAMEPLAY_NO));
		}

		amb_light = ambulance.transform.GetChild (2).GetComponent<SpriteRenderer> ();
		StartCoroutine (AmbulanceLightAnimation ());
		StartCoroutine (DoorLightAnimation ());
	}

	void Update () {
		float delta = Time.deltaTime;
		if (startTimer) {
			toatalTime -= delta;
			// Rounding up keeps the display at 1S until the time reaches zero, so 0.3 seconds left
			// shows 1S.
			timerText.text = SecToString (Mathf.CeilToInt (toatalTime));
			if (toatalTime <= 0) {
				startTimer = false;
				StartCoroutine (MoveBarOut ());
				StartCoroutine (AmbulanceAnimation ());
			}
			timerText.text = startTimer ? SecToString (Mathf.CeilToInt (toatalTime)) : "NEXT PATIENT";
		}
	}

	IEnumerator DoorLightAnimation()
	{
		// A zero-time fade hides light2 before it is enabled, so the loop starts from light1 fully
		// visible.
		iTween.FadeTo (light2.gameObject, iTween.Hash (
			"alpha", 0,
			"time", 0,
			"islocal", true));
		light2.enabled = true;
		while (true) {

			iTween.FadeTo (light1.gameObject, iTween.Hash (
				"alpha", 0,
				"time", 0.5f,
				"islocal", true));
			iTween.FadeTo (light2.gameObject, iTween.Hash (
				"alpha", 1,
				"time", 0.5f,
				"islocal", true));

			// Waiting 0.4 seconds, less than the 0.5 second fades, starts each reverse fade before
			// the previous one finishes.
			yield return new WaitForSeconds (0.4f);

			iTween.FadeTo (light1.gameObject, iTween.Hash (
				"alpha", 1,
				"time", 0.5f,
				"islocal", true));
			iTween.FadeTo (light2.gameObject, iTween.Hash (
				"alpha", 0,
				"time", 0.5f,
				"islocal", true));

			yield return new WaitForSeconds (0.4f);
		}
	}

	IEnumerator AmbulanceAnimation()
	{
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (doors.transform.GetChild (0).gameObject, iTween.Hash (
			"x", -3,
			"time", 1,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		iTween.MoveTo (doors.transform.GetChild (1).gameObject, iTween.Hash (
			"x", 3,
			"time", 1,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (1.3f);
		iTween.MoveTo (ambulance, iTween.Hash (
			"x", 0,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack));

		yield return new WaitForSeconds (0.6f);
		ambulance.GetComponent<SpriteRenderer> ().enabled = false;
		ambulance_open.GetComponent<SpriteRenderer> ().enabled = true;
		ambulance.transform.GetChild (0).gameObject.GetComponent<TweenRotation> ().enabled = false;
		ambulance.transform.GetChild (1).gameObject.GetComponent<TweenRotation> ().enabled = false;

		StrecherAnimation ();
	}

	IEnumerator AmbulanceLightAnimation()
	{
		float delay = 0.3f;
		while (true) {
			yield return new WaitForSeconds (delay);
			amb_light.enabled = true;
			yield return new WaitForSeconds (delay);
			amb_light.enabled = false;
		}
	}

	void StrecherAnimation()
	{
		int GP = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
		Debug.Log ("gameplay_no : " + GP);
		// The saved gameplay number indexes the stretcher's children, so it must be below their
		// count.
		GameObject iv = strecher.transform.GetChild (GP).gameObject;
		iv.SetActive (true);

		iTween.ScaleTo (strecher, iTween.Hash (
			"scale", Vector3.one,
			"time", 0.3f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack));
	}

	public void LoadSideBarItems(int target)
	{
		// target must not exceed the length of sideBarItems; items are only switched on here.
		for (int i = 0; i < target; i++) {
			sideBarItems [i].SetActive (true);
		}
		StartCoroutine (MoveBarIn ());
	}

	IEnumerator MoveBarIn()
	{
		yield return new WaitForSeconds (1f);
		sideBar.GetComponent<TweenPosition> ().PlayForward ();
	}

	IEnumerator MoveBarOut()
	{
		// Buttons on the first eight items are disabled so none can be clicked while the bar
		// slides out.
		for (int i = 0; i < 8; i++)
			sideBarItems [i].GetComponent<UnityEngine.UI.Button> ().enabled = false;
		yield return new WaitForSeconds (0.2f);
		sideBar.GetComponent<TweenPosition> ().PlayReverse ();
	}

	public static string SecToString (int sec)
	{
		int remainder = sec;

		// Whole units are taken off from largest to smallest and only the two largest are shown:
		// 3725 gives hours 1, remainder 125, mins 2, secs 5, and returns 1H 2M.
		int days = remainder / 86400;
		if (days > 0)
			remainder -= days * 86400;

		int hours = remainder / 3600;
		if (hours > 0)
			remainder -= hours * 3600;

		int mins = remainder / 60;
		if (mins > 0)
			remainder -= mins * 60;

		int secs = remainder;


		// When the smaller unit is zero the string keeps a trailing space, as 60 returns "1M ".
		if (days > 0)
			return days + "D " + (hours != 0 ? hours + "H" : string.Empty);
		else if (hours > 0)
			return hours + "H " + (mins != 0 ? mins + "M" : string.Empty);
		else if (mins > 0)
			return mins + "M " + (secs != 0 ? secs + "S" : string.Empty);
		else 
			return secs + "S";
	}
}
