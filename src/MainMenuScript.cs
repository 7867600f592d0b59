/*
 * Runs the main menu. After an intro tween, the play button pulses every two seconds. Button
 * handlers play a tap sound, open a page after a short delay, or run a timed fade, loading screen
 * and ad sequence before loading the selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {
	
	
	[SerializeField]
	GameObject play;

	public GameObject LoadingScreen;

	private Fade _Fade;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine (DestroyPlayTween ());

		_Fade  = FindObjectOfType<Fade>();

		SoundController._SC.PlayMainMenuMusic ();
		AdsController._ads.SHOW_MAINMENU_AD ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Waits 3 s for the intro TweenScale on play, then removes it so each pulse can add its own.
	/// The first pulse comes after 0.2 s and repeats every 2 s.
	/// </summary>
	IEnumerator DestroyPlayTween()
	{
		yield return new WaitForSeconds (3f);
		Destroy (play.GetComponent<TweenScale>());
		InvokeRepeating ("PlayScalingPingPongStart", 0.2f, 2f);
	}
	
	
	public void PlayScalingPingPongStart(){
		StartCoroutine("PlayScalingPingPong",play.gameObject);
	}
	
	
	/// <summary>
	/// Adds a fresh TweenScale that ping-pongs from 1 to 1.1 in 0.1 s steps and runs for 0.4 s,
	/// then destroys it so the next call starts from a clean object.
	/// </summary>
	IEnumerator PlayScalingPingPong(GameObject image)
	{
		yield return new WaitForSeconds(0.01f);
		image.AddComponent<TweenScale>();
		image.GetComponent<TweenScale>().from = new Vector2(1,1);
		image.GetComponent<TweenScale>().to = new Vector2(1.1f,1.1f);
		image.GetComponent<TweenScale>().duration = 0.1f;
		image.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
		image.GetComponent<TweenScale>().enabled = true;
		yield return new WaitForSeconds(0.4f);
		image.GetComponent<TweenScale>().enabled = false;
		Destroy(image.GetComponent<TweenScale>());
	}
	
	
	public void PlayClicked()
	{
		Exit.stopAtLoading = true;
		SoundController._SC.PlayButtonTapSound ();
		StartCoroutine(ChangeScene());
	}

	/// <summary>
	/// Measured from the click: fade out at 0 s, loading screen at 1 s, ad at 3 s, fade in at 7 s,
	/// scene load at 8 s.
	/// </summary>
	IEnumerator ChangeScene()
	{
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (1f);
		LoadingScreen.SetActive (true);
		yield return new WaitForSeconds (2f);
		AdsController._ads.SHOW_LOADING_1_AD ();
		yield return new WaitForSeconds (4f);
		Fade._Fade.FadeIn ();
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene ("SelectionScreen");
	}
	
	public void PrivacyClicked()
	{
		Application.OpenURL ("http://bellavo.com/privacy.html");
	}

	public void RateClicked(GameObject image)
	{

		SoundController._SC.PlayButtonTapSound ();
		StartCoroutine ("RateClickedDelay");
	}

	IEnumerator RateClickedDelay()
	{
		yield return new WaitForSeconds (0.3f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.syrinia.life.saving.hospital");
	}

	public void MoreClicked(GameObject image)
	{
		SoundController._SC.PlayButtonTapSound ();
		StartCoroutine ("MoreClickedDelay");
	}

	IEnumerator MoreClickedDelay()
	{
		yield return new WaitForSeconds (0.3f);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Happy+Baby+Games+-+Free+Preschool+Educational+Apps");
	}

	public void PrivacyClick()
	{
		Application.OpenURL ("http://bellavo.com/privacy.html");
	}
}
