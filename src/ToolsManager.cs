/*
 * Steps through the tools array with a bottom tray that slides in and out along local x, with x 8
 * offscreen and x 0 onscreen. ToolIn shows tools[tool_no] and EnableTool makes it usable, while
 * ToolOut slides the tray away, advances tool_no and schedules the next ToolIn. Tool scripts call
 * ToolOut when their step is done and PlayFinishParticles to mark success. GameplayEnd ends the
 * run with the WellDone panel and a saved flag.
 */
using UnityEngine;
using System.Collections;

public class ToolsManager : MonoBehaviour {

	public GameObject[] tools;
	public int tool_no;
	private GameObject curr_tool;
	public GameObject bottom_tray,WellDone;
	public ParticleSystem FinishParticles;
	public string nextGameplayPref;

	void Start(){
		SoundController._SC.PlayBgMusic();
	}

	#region code

	public void FirstTool()
	{
		// The tray is placed offscreen first so ToolIn's tween slides it in from the right.
		bottom_tray.transform.localPosition = new Vector3(8,0,0);
		bottom_tray.GetComponent<SpriteRenderer>().enabled = true;
		ToolIn();
	}

	public void ToolIn()
	{
		// When tool_no equals the array length, curr_tool is left as the previous tool.
		if(tool_no != tools.Length)
		{
			curr_tool = tools[tool_no];
		}
		iTween.MoveTo(bottom_tray, iTween.Hash("x",0,"time",0.7f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		if(tool_no != 0)
		tools[tool_no-1].SetActive(false);
		curr_tool.SetActive(true);
		StartCoroutine(EnableTool());
	}

	IEnumerator EnableTool()
	{
		// Waits out the 0.7 s tray slide, then pulses the tool 0.2 larger in a 0.15 s ping-pong
		// for 0.6 s.
		yield return new WaitForSeconds(0.7f);
		Vector3 scale = curr_tool.transform.localScale;
		TweenScale tween = curr_tool.AddComponent<TweenScale>();
		tween.from = scale;
		tween.to = new Vector2(scale.x + 0.2f,scale.y + 0.2f);
		tween.duration = 0.15f;
		tween.enabled = true;
		tween.style = UITweener.Style.PingPong;
		yield return new WaitForSeconds(0.6f);
		curr_tool.transform.GetComponent<SpriteRenderer>().color = Vector4.one;
		tween.enabled = false;
		Destroy(tween);
		// "MoveToolTag" is the tag the tool scripts check before they react to input, so the tool
		// only becomes usable after the pulse.
		curr_tool.tag = "MoveToolTag";
	}

	public void ToolOut()
	{
		iTween.MoveTo(bottom_tray, iTween.Hash("x",8,"time",0.7f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		tool_no++;
		// The next tool waits 2 s instead of 1 s if its MoveTool is marked isSwitchScene.
		if (tools [tool_no].GetComponent<MoveTool> () != null) {
			if(tools [tool_no].GetComponent<MoveTool> ().isSwitchScene)
				Invoke("ToolIn",2);
			else
				Invoke("ToolIn",1);
		} else {
			Invoke("ToolIn",1);
		}
	}

	public void GameplayEnd(){
		print("Gameplay End");
		iTween.MoveTo(bottom_tray, iTween.Hash("x",8,"time",0.7f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		Invoke("ShowWellDone",1.5f);
	}

	void ShowWellDone(){
		// Stores the nextGameplayPref flag as true before sliding WellDone down to y 0.
		MyUtils.SetBool(nextGameplayPref,true);
		iTween.MoveTo(WellDone, iTween.Hash("y",0,"time",1,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		SoundController._SC.PlayGoodJobSound();
	}

	public void PlayFinishParticles(GameObject collider, Vector3 pos)
	{
		SoundController._SC.particlesEffect();
		// There is a single particle system, so each call moves it under the new target and
		// restarts it there.
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = pos;
		FinishParticles.Play();
	}
	#endregion
}
