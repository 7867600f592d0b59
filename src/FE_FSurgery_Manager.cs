/*
 * Sequences the surgery tools. tool_no indexes both tools and hints. ToolMoveOut is called by each
 * tool script when its step finishes: it slides bottom_tray out, increments tool_no and runs
 * EnableTool, which brings the tray back with the next tool active and tagged MoveToolTag. Tool
 * scripts call ShowHints and DisbaleHints while dragging, PlayFinishParticles on success, and
 * start Pop by name. GameplayEnd sets the nextGameplayPref flag and drops in the welldone panel;
 * DoneClick then stores the gameplay number, shows an ad and loads the selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FE_FSurgery_Manager : MonoBehaviour {
	
	public GameObject[] tools;

	public int tool_no;
	
	TweenScale tween;

	GameObject current_tool;
	
	public GameObject[] hints;

	public GameObject welldone;

	public ParticleSystem FinishParticles;

	public GameObject bottom_tray;

	public string nextGameplayPref;

	void Start () {

	}
	

	IEnumerator EnableTool()
	{
		yield return new WaitForSeconds(1.0f);
		// There is no bounds check here, so a tool_no past the last index of tools throws.
		current_tool = tools[tool_no];
		iTween.MoveTo(bottom_tray,iTween.Hash("x",0,"time",0.7f,"islocal",true,"easetype", iTween.EaseType.easeOutBack));	
		// Tool 0 has no predecessor; for every later tool, the previous tool is deactivated.
		if(tool_no != 0)
		{
		tools[tool_no-1].SetActive(false);
		}
		current_tool.SetActive(true); 
		current_tool.tag = "MoveToolTag";

		yield return new WaitForSeconds(0.7f);
		current_tool.GetComponent<UnityEngine.UI.Image>().color = Vector4.one;

		tween = current_tool.AddComponent<TweenScale>();
		// from is the manager's own scale, not the tool's. The PingPong pulse runs for 0.6 s
		// before the component is destroyed.
		tween.from = gameObject.transform.localScale;
		tween.to = new Vector2(1.2f,1.2f);
		tween.duration = 0.15f;
		tween.enabled = true;
		tween.style = TweenScale.Style.PingPong;

		yield return new WaitForSeconds(0.6f);
		Destroy(tween);
	}

	public void ToolMoveOut()
	{

		iTween.MoveTo(bottom_tray,iTween.Hash("x",800,"time",0.7f,"islocal",true,"easetype", iTween.EaseType.easeInBack));	
		tool_no++;
		StartCoroutine(EnableTool());
	}

	/// <summary>
	/// Started by name from the tool scripts. It grows the tool by 0.2 on each axis, then shrinks
	/// it back after 0.13 s, which is slightly before the 0.15 s grow finishes.
	/// </summary>
	IEnumerator Pop (GameObject tool)
	{
		Vector3 tool_scale = tool.transform.localScale;
		iTween.ScaleTo(tool,iTween.Hash("scale",new Vector3(tool_scale.x+0.2f,tool_scale.y+0.2f,tool_scale.z+0.2f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);
		iTween.ScaleTo(tool,iTween.Hash("scale",new Vector3(tool_scale.x,tool_scale.y,tool_scale.z),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
	}
	
	public void ShowHints()
	{
		hints[tool_no].SetActive(true);
		// Tool 5 shows hints 5 to 14 together. Tool 6 shows hints 6 and 15, so hints needs at
		// least 16 entries.
		if(tool_no == 5)
		{
			for(int a = 5;a<15;a++)
			{
				hints[a].SetActive(true);
			}
		}
		else if ( tool_no == 6)
		{
			hints[15].SetActive(true);
		}
	}

	public void DisbaleHints()
	{
		hints[tool_no].SetActive(false);
		if(tool_no == 5)
		{
			for(int a = 5;a<15;a++)
			{
				hints[a].SetActive(false);
			}
		}
		else if ( tool_no == 6)
		{
			hints[15].SetActive(false);
		}
	}

	public void PlayFinishParticles(GameObject collider)
	{
		// The single particle system is moved onto each new target and plays at local z -10, in
		// front of it.
		FinishParticles.transform.parent =collider.transform;
		FinishParticles.transform.localPosition = new Vector3(0,0,-10);
		FinishParticles.Play();
		SoundController._SC.particlesEffect();
	}

	public void GameplayEnd ()
	{
		StartCoroutine(GameplayEnd_E());
	}

	IEnumerator GameplayEnd_E ()
	{
		print ("Firefighter Surgery Complete");
		MyUtils.SetBool(nextGameplayPref,true);
		iTween.MoveTo(bottom_tray,iTween.Hash("x",800,"time",0.7f,"islocal",true,"easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(1.0f);
		SoundController._SC.PlayGoodJobSound();
		iTween.MoveTo(welldone,iTween.Hash("y",0,"time",1f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
	}

	public void DoneClick ()
	{
		SoundController._SC.PlayButtonTap ();
		Exit.stopAtLoading = true;
		MyUtils.SetInt (MyConstants.GAMEPLAY_NO,3);
		// The ad fires at 0.1 s and the scene load at 0.2 s.
		StartCoroutine(CallAd());
		StartCoroutine(ChangeScene());
	}

	IEnumerator CallAd ()
	{
		yield return new WaitForSeconds(0.1f);
		AdsController._ads.SHOW_ON_SUCCESS();
	}

	IEnumerator ChangeScene ()
	{
		yield return new WaitForSeconds(0.2f);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("SelectionScreen");
	}

}
