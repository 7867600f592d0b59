using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the zoom popup for a gameplay and keeps its play button pulsing every 2s until the popup
/// is closed.
/// </summary>
public class SelectionPopupClicked : MonoBehaviour {

	public bool isClickable;
	int gpNo;
	SelectionManager sm;
	GameObject play;

	// Use this for initialization
	void Start () {
		// OnMouseUp reads gpNo again: SelectionAnimation's Start may pick a new gameplay after
		// this one has run.
		gpNo = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
		sm = FindObjectOfType<SelectionManager> ();
	}

	void Update () {

	}

	public void BarImageClik(int i)
	{
		GameObject zoomPopup = sm.zoomPopups [i];
		SoundController._SC.PlayButtonTap ();
		// spc is pointed at this instance so that ClosePopup stops this one's repeating invoke.
		sm.spc = this;

		// Initiate the animation to get shown as animation
		zoomPopup.transform.localScale = Vector3.zero;
		zoomPopup.SetActive (true);
		iTween.ScaleTo (zoomPopup, iTween.Hash (
			"scale", new Vector3(0.83f, 0.83f, 0.83f),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack));
		SoundController._SC.PlayPopupWooshSound ();

		play = zoomPopup.transform.GetChild (1).gameObject;
		play.transform.localScale = Vector3.one;
		// Any leftover pulse tween is removed and the scale reset, so the new pulse starts from a
		// scale of 1.
		if (play.GetComponent<TweenScale>() != null)
			Destroy (play.GetComponent<TweenScale> ());

		// A second call without ClosePopup replaces the repeating invoke, so the pulses never
		// overlap.
		CancelInvoke ("PlayScalingPingPongStart");
		InvokeRepeating("PlayScalingPingPongStart", 2, 2);
	}

	void OnMouseUp()
	{
		// To activate clicked event
		if (isClickable == false) {
			isClickable = true;
			gpNo = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
			GameObject zoomPopup = sm.zoomPopups [gpNo];
			SoundController._SC.PlayButtonTap ();
			sm.spc = this;

			// Initiate the animation to get shown as animation
			zoomPopup.transform.localScale = Vector3.zero;
			zoomPopup.SetActive (true);
			iTween.ScaleTo (zoomPopup, iTween.Hash (
				"scale", new Vector3(0.83f, 0.83f, 0.83f),
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutBack));
			SoundController._SC.PlayPopupWooshSound ();

			play = zoomPopup.transform.GetChild (1).gameObject;
			play.transform.localScale = Vector3.one;
			if (play.GetComponent<TweenScale>() != null)
				Destroy (play.GetComponent<TweenScale> ());

			CancelInvoke ("PlayScalingPingPongStart");
			InvokeRepeating("PlayScalingPingPongStart", 2, 2);
		}
	}

	public void PlayScalingPingPongStart()
	{
		// It is started by name, so StopAllCoroutines in ClosePopup can end it.
		StartCoroutine ("PlayScalingPingPong", play.gameObject);
	}

	IEnumerator PlayScalingPingPong(GameObject image)
	{
		// To play the scaling animation with the help of ping pong function(animation will go forward, backward
		// and stops where it came, the given time)
		yield return new WaitForSeconds (0.01f);

		image.AddComponent<TweenScale> ();
		image.GetComponent<TweenScale> ().from = new Vector2 (1, 1);
		image.GetComponent<TweenScale> ().to = new Vector2 (1.2f, 1.2f);
		image.GetComponent<TweenScale> ().duration = 0.1f;
		image.GetComponent<TweenScale> ().style = UITweener.Style.PingPong;
		image.GetComponent<TweenScale> ().enabled = true;

		// At 0.1s per leg, 0.4s allows about two out-and-back pulses before the tween is removed.
		yield return new WaitForSeconds (0.4f);

		image.GetComponent<TweenScale> ().enabled = false;
		Destroy (image.GetComponent<TweenScale> ());
	}
}
