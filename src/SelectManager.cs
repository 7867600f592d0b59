/*
 * Opens one popup at a time over a fading background, then plays a timed fade, loading screen and
 * ad sequence before loading a scene. OpenPopup stores the index that ClosePopup and ChangeScene
 * both reuse, so popups and sceneNames must line up by index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectManager : MonoBehaviour
{
	public Image bg;
	public GameObject[] popups;
	public GameObject LoadingScreen;
	public string[] sceneNames;
	private int currentPopup;

	void Start ()
	{
		// A zero duration makes the background transparent at once, ready for the first fade-in.
		bg.CrossFadeAlpha (0f , 0f , false);
	}

	public void OpenPopup (int popNo)
	{
		Debug.Log ("here");
		currentPopup = popNo;
		bg.enabled = true;
		bg.CrossFadeAlpha (1f , 0.5f , false);
		iTween.ScaleTo (popups [currentPopup] , iTween.Hash ("scale" , new Vector3 (0.8f, 0.8f, 0.8f), "time", 0.5f, "islocal", true));
	}

	public void ClosePopup ()
	{
		StartCoroutine (ClosePopup_E ());
	}
	IEnumerator ClosePopup_E()
	{
		
		bg.CrossFadeAlpha (0f, 0.5f, false);
		iTween.ScaleTo (popups [currentPopup], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "islocal", true));
		// Waits just past the 0.5 s fade so disabling bg doesn't cut it short.
		yield return new WaitForSeconds (0.51f);
		bg.enabled = false;
	}

	public void ChangeScene ()
	{
		StartCoroutine (ChangeScene_E ());
	}

	IEnumerator ChangeScene_E()
	{
		// Waits add up to 0.1+1+2+4+1 = 8.1 s before the scene loads.
		yield return new WaitForSeconds (0.1f);
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (1f);
		LoadingScreen.SetActive (true);
		yield return new WaitForSeconds (2f);
		AdsController._ads.SHOW_LOADING_2_AD ();
		yield return new WaitForSeconds (4f);
		Fade._Fade.FadeIn ();
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene (sceneNames [currentPopup]);
	}


}
