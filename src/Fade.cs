/*
 * Drives a full-screen UI Image overlay that survives scene loads, fading it in, out, or both with
 * CrossFadeAlpha and disabling the image once it is clear. The static _Fade keeps the first
 * instance, and later copies destroy themselves in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	public static Fade _Fade;

	private Image imgOfFade;

	public bool delayFadeInStart;

	void Awake() {
		if (_Fade == null) {
			DontDestroyOnLoad (this);

			_Fade = this;
		}else if(_Fade != this) {
			DestroyImmediate(gameObject);
		}
	}

	void Start(){
		// The public fade methods all use imgOfFade, so they assume Start has already run.
		imgOfFade = GetComponent<Image> ();
		imgOfFade.enabled = true;

		if (delayFadeInStart) {
			Invoke ("ScreenLoad", 1f);
		} else {
			ScreenLoad ();
		}
	}

	void Update () {
	}

	public void ScreenLoad(){
		// The zero-duration call snaps the image to opaque. The second call fades it to clear over
		// 2 s, and the coroutine disables the image as that fade ends.
		imgOfFade.CrossFadeAlpha (1, 0, true);
		imgOfFade.CrossFadeAlpha (0, 2, true);
		StartCoroutine(DisableFadeImage());
	}

	IEnumerator DisableFadeImage(){
		yield return new WaitForSeconds (2f);
		imgOfFade.enabled = false;
	}

	public void FadeIn(){
		imgOfFade.enabled = true;
		imgOfFade.CrossFadeAlpha (0, 0, true);
		imgOfFade.CrossFadeAlpha (1, 1, true);
	}

	public void FadeOut(){
		imgOfFade.CrossFadeAlpha (1, 0, true);
		imgOfFade.CrossFadeAlpha (0, 1, true);
		StartCoroutine (FadeOutE ());
	}
	IEnumerator FadeOutE(){
		yield return new WaitForSeconds (1);
		imgOfFade.enabled = false;
	}

	public void FadeInFadeOut(){
		imgOfFade.enabled = true;
		StartCoroutine (FadeInThenFadeOutAnimE ());
	}

	IEnumerator FadeInThenFadeOutAnimE(){
		imgOfFade.CrossFadeAlpha (0, 0, true);
		imgOfFade.CrossFadeAlpha (1, 1, true);
		// Waits slightly longer than the 1 s fade-in so the screen is fully opaque before fading
		// back. The whole cycle takes about 2.1 s.
		yield return new WaitForSeconds (1.1f);
		imgOfFade.CrossFadeAlpha (0, 1, true);
		yield return new WaitForSeconds (1f);
		imgOfFade.enabled = false;
	}
}
