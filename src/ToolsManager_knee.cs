/*
 * Runs the tool tray for the knee gameplay. Each TrayBack slides the tray out, then BringTray
 * shows the next entry in tools and slides the tray back in, until tool_no reaches 10. GameplayEnd
 * hides the tray, calls KneeSurgery_Manager and later shows the well-done panel. DoneClick fades,
 * requests the success ad and loads the selection screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ToolsManager_knee : MonoBehaviour {
	public GameObject tray;
	public int tool_no;
	public GameObject[] tools;
	private GameObject curr_tool;
	public ParticleSystem toolParticles;
	public ParticleSystem FinishParticles;
	public GameObject wellDone;
	//For Unlocking Gameplays
	private KneeSurgery_Manager _surgeryManager;
	public string nextGameplayPref;

	void Start(){
		SoundController._SC.PlayBgMusic ();
		// GameplayEnd calls into this reference, so the scene must contain a KneeSurgery_Manager.
		_surgeryManager = FindObjectOfType(typeof(KneeSurgery_Manager)) as KneeSurgery_Manager;
	}

	public void BringTray(){
		// At 0 there is no previous tool, and at 3, 6 and 8 the previous tool stays visible.
		// Otherwise the previous tool is hidden; for example, at tool_no 4, tools[3] is hidden.
		if (tool_no!=0 && tool_no!=3 && tool_no!=6 && tool_no!=8){ 
			tools[tool_no-1].SetActive (false);
		} 
		curr_tool = tools [tool_no].gameObject;
		curr_tool.SetActive (true);
		curr_tool.tag = "MoveToolTag";
		var _time = 0.7f;
		iTween.MoveTo (tray, iTween.Hash("x",0,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		StartCoroutine (EnableTool());
	}

	public void TrayBack(){
		var _time = 0.7f;
		iTween.MoveTo (tray, iTween.Hash("x",800,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		tool_no += 1;
		// The 0.8 s delay outlasts the 0.7 s slide-out. The cycle stops at 10, so tools needs at
		// least ten entries.
		if (tool_no!=10)
			Invoke ("BringTray", 0.8f);
	}

	IEnumerator EnableTool(){
		// Starts once the 0.7 s slide-in is done. It pulses the tool toward 1.2, sets its image to
		// opaque white, then removes the tween and resets the scale to 1.
		yield return new WaitForSeconds (0.8f);
		toolParticles.Play ();
		TweenScale tween = curr_tool.AddComponent<TweenScale>();
		tween.from = curr_tool.transform.localScale;
		tween.to = new Vector2 (1.2f, 1.2f);
		tween.duration = 0.15f;
		tween.enabled = true;
		tween.style = UITweener.Style.PingPong;
		yield return new WaitForSeconds(0.2f);
		curr_tool.transform.GetComponent<UnityEngine.UI.Image> ().color=Vector4.one;
		yield return new WaitForSeconds(0.4f);
		Destroy (tween);
		curr_tool.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(0.3f);
	}

	//WellDone
	public void GameplayEnd(){
		var _time = 0.4f;
		iTween.MoveTo (tray, iTween.Hash("x",800,"time",_time,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		_surgeryManager.SwitchToCharScene ();
		Invoke ("ShowWellDone",2);
	}

	public void ShowWellDone(){
		iTween.MoveTo (wellDone, iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"delay",1.5f));
		// The sounds are timed to the panel's 1.5 s delay and its arrival 0.5 s later. They run on
		// the persistent SoundController, not on this object.
		SoundController._SC.Invoke ("PlayPopupWooshSound", 1.5f);
		SoundController._SC.Invoke ("PlayGoodJobSound", 2f);
		MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 4);
		MyUtils.SetBool (nextGameplayPref, true);
	}

	//Btn Clicked
	public void DoneClick(){
		SoundController._SC.PlayButtonTap ();
		StartCoroutine (ChangeScene ());
	}

	IEnumerator ChangeScene(){
		Fade._Fade.FadeInFadeOut ();
		Exit.stopAtLoading = true;
		yield return new WaitForSeconds (1f);
		// The ad fires 1.1 s and the load 1.2 s after the click, so the ad call runs before the
		// load destroys this object.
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
	public void PlayFinishParticles(GameObject collider,Vector3 pos){
		SoundController._SC.particlesEffect ();
		// Reparenting makes pos relative to the collider, and the particles stay parented there
		// afterwards.
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = pos;
		FinishParticles.Play ();
	}
}
