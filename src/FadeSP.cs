/*
 * Fades a SpriteRenderer overlay with iTween, to clear on Start or to opaque and back on request,
 * through the static _fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeSP : MonoBehaviour {

	public static FadeSP _fade;

	SpriteRenderer imgOfFade;

	void Start(){
		_fade = this;
		imgOfFade = GetComponent<SpriteRenderer> ();
		FadeOut ();
	}

	public void FadeOut(){
		imgOfFade.enabled = true;
		iTween.FadeTo(gameObject , iTween.Hash("a",0 ,
			"time",1,"islocal",true));
	}

	public void FadeInFadeOut(){
		imgOfFade.enabled = true;
		iTween.FadeTo(gameObject , iTween.Hash("a",1 ,"time",1,"islocal",true));
		// The 1.2 s delay lets the 1 s fade-in finish before this fade-out starts.
		iTween.FadeTo(gameObject , iTween.Hash("a",0 ,"time",1,"islocal",true,"delay",1.2f));
	}
}
