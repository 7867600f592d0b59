/*
 * Handles a tap on the well-done panel. It records progress from the active scene's name, then
 * fades through FadeSP, requests the success ad and loads the selection screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WellDone : MonoBehaviour {
	
	void Start () {
		
	}

	void OnMouseDown(){
		// Disabling the collider stops further OnMouseDown calls, so the progress update and the
		// scene load run once per panel.
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;

		Unlock();

		StartCoroutine (DoneClick_E());
	}

	/// <summary>
	/// Each gameplay scene maps to one GAMEPLAY_NO value; for example, finishing Eye stores 2.
	/// Asthma and Throat also set extra flags, and any other scene name changes nothing.
	/// </summary>
	void Unlock(){
		//Unlock
		if (Application.loadedLevelName == "Asthma") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 1);
			MyUtils.SetBool (MyConstants.IS_PLAYED_ONCE, true);
		}
		if (Application.loadedLevelName == "Eye") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 2);
		}
		if (Application.loadedLevelName == "Head") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 3);
		}
		if (Application.loadedLevelName == "Knee") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 4);
		}
		if (Application.loadedLevelName == "Ribcage") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 5);
		}
		if (Application.loadedLevelName == "Stomach") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 6);
		}
		if (Application.loadedLevelName == "BloodCount") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 7);
		}
		if (Application.loadedLevelName == "Throat") {
			MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 8);
			MyUtils.SetBool (MyConstants.ALL_GP_PLAYED,true);
		}
	}

	IEnumerator DoneClick_E(){
		FadeSP._fade.FadeInFadeOut ();
		Exit.stopAtLoading = true;
		// Same timing as ToolsManager_knee: the ad is requested 1.1 s and the scene loads 1.2 s
		// after the tap.
		yield return new WaitForSeconds (1f);
		StartCoroutine (SceneChange ());
		StartCoroutine (CallAd ());
	}
	IEnumerator CallAd(){
		yield return new WaitForSeconds (0.1f);
		AdsController._ads.SHOW_ON_SUCCESS ();
	}

	IEnumerator SceneChange(){
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene ("SelectionScreen");     
	}
}
