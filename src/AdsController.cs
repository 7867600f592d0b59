/*
 * Persists across scenes and forwards each show or hide request to the ad SDK's singleton, passing
 * one fixed integer per method. Other scripts call it through the static _ads field.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdsController : MonoBehaviour {
	//Singleton
	public static AdsController _ads;

	public static string videoResult = string.Empty;

	void Awake(){
		// Without this, the object that _ads points to would be destroyed by the next scene load.
		DontDestroyOnLoad (gameObject);
	}

	void Update(){
		if (Input.GetKey (KeyCode.Escape)) {
		}
	}

	void Start(){
		// _ads is assigned in Start rather than Awake, so code running in another object's Awake
		// in the same scene may still see null.
		_ads = this;
	}

	public void SHOW_MAINMENU_AD(){
		ConsoliAds.Instance.ShowInterstitial(0);
	}

	//Wellcome Screen
	public void SHOW_LOADING_1_AD(){
		ConsoliAds.Instance.ShowInterstitial(1);
	}

	//Character Screen
	public void SHOW_LOADING_2_AD(){
		ConsoliAds.Instance.ShowInterstitial(2);
	}

	public void SHOW_ON_PAUSE_AD(){
		ConsoliAds.Instance.ShowInterstitial (3);
	}

	//done button
	public void SHOW_ON_SUCCESS(){
		ConsoliAds.Instance.ShowInterstitial (4);
	}
		
	public void SHOW_ON_FAIL(){
		ConsoliAds.Instance.ShowInterstitial (5);
	}

	//Rewarded Ads
	public void SHOW_REWARDED(){
		ConsoliAds.Instance.ShowRewardedVideo(6);
	}

	public void SHOW_ON_EXIT(){
		ConsoliAds.Instance.ShowInterstitial (7);
	}

	public void SHOW_BANNER(){
		ConsoliAds.Instance.ShowBanner(8);
	}
	public void HIDE_BANNER(){
		ConsoliAds.Instance.HideBanner ();
	}
}
