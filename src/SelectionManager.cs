using UnityEngine;
using System.Collections;

public class SelectionManager : MonoBehaviour {

	SelectionPopupClicked _selectionPopup;
	public GameObject[] zoomPopups;
	public string[] Scenes;
	int gpNo;
	public SelectionPopupClicked spc;
	public GameObject LoadingScreen;
	GameObject play;

	// Use this for initialization
	void Start () 
	{
		// This is a single scene-wide lookup; LoadSpecificGP goes through this instance rather
		// than spc.
		_selectionPopup = FindObjectOfType<SelectionPopupClicked>();
		SoundController._SC.PlayMainMenuMusic ();
		ShowRatePopup ();
	}

	public void ShowRatePopup()
	{
		// The rate popup appears only after a first play, and only after a 3s delay.
		if (MyUtils.GetBool (MyConstants.IS_PLAYED_ONCE))
			RatePopup._instance.Invoke ("ShowRatePopup", 3);
	}

	// Will close the popup through the close button
	public void ClosePopup(int i)
	{
		SoundController._SC.PlayButtonTap ();
		gpNo = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
		GameObject zoomPopup = zoomPopups [i];

		// Initiate the animation to hide the popup
		iTween.ScaleTo (zoomPopup, iTween.Hash (
			"scale", Vector3.zero,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.easeInBack));

		// Closing stops the popup's repeating play-button pulse and any pulse that is still
		// running, then lets the sprite be tapped again.
		spc.CancelInvoke ();
		spc.StopAllCoroutines ();
		spc.isClickable = false;
	}

	// Will load the gameplay when the play button is clicked from the popup
	public void PlayClicked(int i)
	{
		StartCoroutine (PlayClicked_E(i));
	}

	// Will load the gameplay when the play button is clicked from the popup
	IEnumerator PlayClicked_E(int i)
	{
		// Total time before the load is 1+2+4+1 = 8s: fade, loading screen, ad, second fade.
		Exit.stopAtLoading = true;
		SoundController._SC.PlayButtonTap();
		gpNo = MyUtils.GetInt (MyConstants.GAMEPLAY_NO);
		Debug.Log ("Load GP :" + gpNo);

		//Initiate Fade
		Fade._Fade.FadeInFadeOut ();

		yield return new WaitForSeconds(1);

		LoadingScreen.SetActive (true);
		yield return new WaitForSeconds(2);

		//Show Loading screen Ads
		AdsController._ads.SHOW_LOADING_2_AD ();

		yield return new WaitForSeconds(4);
		Fade._Fade.FadeInFadeOut ();

		yield return new WaitForSeconds(1);
		// i is an index into Scenes and has to match the popup index passed to ClosePopup.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes[i]);	
	}

	// Will show the selected gameplay in the popup as per the selection from the bar
	public void LoadSpecificGP(int i)
	{
		_selectionPopup.BarImageClik(i);
	}

	// Will load the selected gameplay scene behind the loading screen
	IEnumerator LoadSpecificGP_E(int i)
	{
		// This is the shorter variant: 1+1+2+1 = 5s before the load.
		Exit.stopAtLoading = true;
		//Initiate Fade
		Fade._Fade.FadeInFadeOut ();

		yield return new WaitForSeconds(1);

		LoadingScreen.SetActive (true);
		yield return new WaitForSeconds(1);

		AdsController._ads.SHOW_LOADING_2_AD ();

		yield return new WaitForSeconds(2);
		Fade._Fade.FadeInFadeOut ();

		yield return new WaitForSeconds(1);
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes[i]);
	}
}
