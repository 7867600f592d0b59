/*
 * Slides a rating prompt to local y 0 and back to -1000 with iTween, and stores a flag once the
 * player chooses to rate now.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RatePopup : MonoBehaviour {

	public static RatePopup _instance;

	void Awake(){
		_instance = this;
	}

	public void ShowRatePopup(){
		// Once RateNow has set RATECLICKED, the prompt never slides in again. RateLater leaves the
		// flag unset, so the prompt can come back.
		if (!MyUtils.GetBool (MyConstants.RATECLICKED)) {
			float _time = 0.7f;
			iTween.MoveTo (gameObject, iTween.Hash("y",0,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		}
	}

	public void RateNow(){
		MyUtils.SetBool (MyConstants.RATECLICKED, true);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.syrinia.life.saving.hospital");
		float _time = 0.7f;
		iTween.MoveTo (gameObject, iTween.Hash("y",-1000,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeInBack));
	}

	public void RateLater(){
		float _time = 0.7f;
		iTween.MoveTo (gameObject, iTween.Hash("y",-1000,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeInBack));
	}
}
