/*
 * Plays a scripted splash with iTween and NGUI tweens. An ambulance drives in, turns and swaps to
 * its rear sprite, the doors open and a character walks out, then a helicopter and its shadow fly
 * in before the logo and UI appear. Two endless coroutines flash the light pairs the whole time,
 * and after the intro the ambulance drive loops forever. Positions are local, and each wait is
 * sized to the tween before it, so durations and waits must change together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class SplashAnimationManager : MonoBehaviour {


	public GameObject ambulance;
	public Sprite frontAmbulance;
	public Sprite backAmbulance;
	public GameObject light1;
	public GameObject light2;
	public GameObject light3;
	public GameObject light4;
	/// <summary>
	/// Its sprite is switched between frontAmbulance and backAmbulance as the ambulance turns.
	/// </summary>
	public SpriteRenderer srOfAmbulance;

	public TweenPosition _tweenLeftDoor;
	public TweenPosition _tweenRightDoor;
	public GameObject character;

	public GameObject helicopter;
	public GameObject helocopterShadow;
	public Animator wingAnimator;
	public GameObject logo;
	public GameObject ui;
	// Use this for initialization
	void Start () {
		// The three coroutines run side by side; the light loops never end and stop only when this
		// object is deactivated or destroyed.
		StartCoroutine (AnimationE ());
		StartCoroutine (AmbulanceLightAnimation_1 ());
		StartCoroutine (AmbulanceLightAnimation_2 ());
	}

	/// <summary>
	/// Each 0.8 s cycle swaps light1 and light2 between alpha 0 and 1; the 0.5 s fades outlast the
	/// 0.4 s waits, so each fade is still running when the opposite one begins.
	/// </summary>
	IEnumerator AmbulanceLightAnimation_1()
	{
		while (true) {
			iTween.FadeTo (light1.gameObject, iTween.Hash ("alpha", 0, "time", 0.5f, "islocal", true));
			iTween.FadeTo (light2.gameObject, iTween.Hash ("alpha", 1, "time", 0.5f, "islocal", true));
			yield return new WaitForSeconds (0.4f);
			iTween.FadeTo (light1.gameObject, iTween.Hash ("alpha", 1, "time", 0.5f, "islocal", true));
			iTween.FadeTo (light2.gameObject, iTween.Hash ("alpha", 0, "time", 0.5f, "islocal", true));
			yield return new WaitForSeconds(0.4f);
		}
	}

	/// <summary>
	/// Same 0.8 s alternation for light3 and light4, kept in its own coroutine so both pairs flash
	/// at once.
	/// </summary>
	IEnumerator AmbulanceLightAnimation_2()
	{
		while (true) {
			iTween.FadeTo (light3.gameObject, iTween.Hash ("alpha", 0, "time", 0.5f, "islocal", true));
			iTween.FadeTo (light4.gameObject, iTween.Hash ("alpha", 1, "time", 0.5f, "islocal", true));
			yield return new WaitForSeconds (0.4f);
			iTween.FadeTo (light3.gameObject, iTween.Hash ("alpha", 1, "time", 0.5f, "islocal", true));
			iTween.FadeTo (light4.gameObject, iTween.Hash ("alpha", 0, "time", 0.5f, "islocal", true));
			yield return new WaitForSeconds(0.4f);
        }
	}


	IEnumerator AnimationE()
	{
		yield return new WaitForSeconds (2);
		// Starts 2 s in; the drive lasts 2 s but the turn begins at 1.7 s, overlapping the last
		// 0.3 s of the move.
		iTween.MoveTo (ambulance.gameObject, iTween.Hash ("position", new Vector3(-0.69f,-3.82f,0),"time",2,"islocal",true ,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1.7f);
		iTween.RotateTo (ambulance.gameObject,iTween.Hash("rotation", new Vector3(0,0,6),"time",0.3f,"islocal",true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		// Once the turn ends, the position jump, the new light offsets and the sprite swap switch
		// the ambulance to its rear view.
		ambulance.transform.localPosition = new Vector3 (-0.22f,-3.82f,0);
		light1.transform.localPosition = new Vector3(0.07f,0.48f,0);
		light2.transform.localPosition = new Vector3(0.07f,0.48f,0);
		srOfAmbulance.sprite = backAmbulance;

		iTween.RotateTo (ambulance.gameObject,iTween.Hash("rotation", new Vector3(0,0,0),"time",0.3f,"islocal",true , "easetype", iTween.EaseType.linear));
		iTween.MoveTo (ambulance.gameObject, iTween.Hash ("position", new Vector3(3.93f,-1.66f,0),"time",2,"islocal",true , "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);

		// The first run starts the door tweens by enabling them; AmbulanceAnimation later restarts
		// them with PlayForward.
		_tweenLeftDoor.enabled = true;
		_tweenRightDoor.enabled = true;

		yield return new WaitForSeconds (0.5f);
		character.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		character.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = true;
		// The 2.5 s walk overlaps the following 3 s of waits, so the character arrives 0.5 s
		// before the doors reverse.
		iTween.MoveTo (character.gameObject, iTween.Hash ("position", new Vector3(1.51f,-0.74f,0),"time",2.5,"islocal",true , "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1);
		yield return new WaitForSeconds (2);

	
		_tweenLeftDoor.PlayReverse();
		_tweenRightDoor.PlayReverse();

		yield return new WaitForSeconds (0.5f);


		// The character is hidden 0.5 s after the doors start closing; helicopter and shadow then
		// move for 5 s while the shadow scales to 1.
		character.SetActive (false);
		iTween.MoveTo (helicopter.gameObject, iTween.Hash ("position", new Vector3 (-1.86f, 1.72f, 0), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (helocopterShadow.gameObject, iTween.Hash ("position", new Vector3 (0.69f, -1.022f, 0), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (helocopterShadow.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 5, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (5f);
		yield return new WaitForSeconds (0.3f);
		// Second 2 s leg; the 3 s wait leaves a 1 s pause before the logo and UI appear.
		iTween.MoveTo (helicopter.gameObject, iTween.Hash ("position", new Vector3 (-1.81f, 1.36f, 0), "time", 2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (helocopterShadow.gameObject, iTween.Hash ("position", new Vector3 (0.06f, -0.13f, 0), "time", 2, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);

		logo.SetActive (true);
		ui.SetActive (true);

		// The intro is done; from here only the ambulance and door sequence repeats, without the
		// helicopter.
		StartCoroutine (AmbulanceAnimation ());
	}

	/// <summary>
	/// Each pass resets the ambulance, lights, sprite and character to their start state, then
	/// replays the drive and door sequence; one pass takes 8.6 s of waits (0.5 + 1.7 + 0.3 + 2 +
	/// 0.5 + 0.1 + 1 + 2 + 0.5).
	/// </summary>
	IEnumerator AmbulanceAnimation()
	{
		while (true) {
			light1.transform.localPosition = new Vector3 (0.134f, 0.315f, 0);
			light2.transform.localPosition = new Vector3 (0.134f, 0.315f, 0);

			ambulance.transform.localPosition = new Vector3 (-4.69f, -1.56f, 0);
			srOfAmbulance.sprite = frontAmbulance;
			// The character returns to its start point because the previous pass left it at the
			// end of its walk.
			character.transform.localPosition = new Vector3 (3.01f, -2.01f, 0);
			yield return new WaitForSeconds (0.5f);
	
			iTween.MoveTo (ambulance.gameObject, iTween.Hash ("position", new Vector3 (-0.69f, -3.82f, 0), "time", 2, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.7f);
			iTween.RotateTo (ambulance.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 6), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.3f);
			light1.transform.localPosition = new Vector3 (0.07f, 0.48f, 0);
			light2.transform.localPosition = new Vector3 (0.07f, 0.48f, 0);
			ambulance.transform.localPosition = new Vector3 (-0.22f, -3.82f, 0);
			srOfAmbulance.sprite = backAmbulance;

			iTween.RotateTo (ambulance.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (ambulance.gameObject, iTween.Hash ("position", new Vector3 (3.93f, -1.66f, 0), "time", 2, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2f);

			_tweenLeftDoor.PlayForward();
			_tweenRightDoor.PlayForward();

			yield return new WaitForSeconds (0.5f);
			character.SetActive (true);
			yield return new WaitForSeconds (0.1f);
			character.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = true;
			iTween.MoveTo (character.gameObject, iTween.Hash ("position", new Vector3 (1.51f, -0.74f, 0), "time", 2.5, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1);
			yield return new WaitForSeconds (2);

	
			_tweenLeftDoor.PlayReverse();
			_tweenRightDoor.PlayReverse();

			yield return new WaitForSeconds (0.5f);
			character.SetActive (false);

		}
	}

	void callAds()
	{
		InvokeRepeating ("callChartAds", 0.1f, 1f);
	}

	void callChartAds()
	{
	}
}
