/*
 * Runs a tool tray for a gameplay scene: BringTray shows tools[tool_no] on a tray that slides in
 * and pops it, TrayBack slides the tray out and advances tool_no, and GameplayEnd slides the tray
 * away, shows the well-done panel and saves the next gameplay flag. DoneClick then fades back to
 * the selection screen.
 */
using System.Collections;
using UnityEngine;

public class ToolsManager_2 : MonoBehaviour {

	public GameObject tray;
	public int tool_no;
	public GameObject[] tools;
	GameObject curr_tool;
	public ParticleSystem FinishParticles, toolParticles;
	public GameObject wellDone;
	public string nextGameplayPref;

	void Start () {
		SoundController._SC.PlayBgMusic ();
	}

	public void BringTray()
	{
		// Hiding the previous entry assumes tools are shown in array order; at tool_no 0 there is
		// none to hide.
		if (tool_no != 0)
			tools [tool_no - 1].SetActive (false);

		curr_tool = tools [tool_no].gameObject;
		curr_tool.SetActive (true);
		curr_tool.tag = "MoveToolTag";

		// Tray slide animation.
		iTween.MoveTo (tray, iTween.Hash (
			"x", 0,
			"time", 0.7f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack));

		StartCoroutine (EnableTool ());
	}

	public void TrayBack()
	{
		// Tray going back.
		iTween.MoveTo (tray, iTween.Hash (
			"x", 800,
			"time", 0.7f,
			"islocal", true,
			"easetype", iTween.EaseType.easeInBack));

		tool_no++;

		// When tool_no becomes 2 or 9 the tray is not brought back here; any other count re-brings
		// it one second later, after the 0.7 second slide-out.
		if (tool_no != 2 && tool_no != 9)
			Invoke ("BringTray", 1f);
	}

	IEnumerator EnableTool()
	{
		// Waits for the 0.7 second slide-in to finish.
		yield return new WaitForSeconds (0.7f);

		// Tool pop animation.
		toolParticles.Play ();
		Vector3 scale = curr_tool.transform.localScale;
		TweenScale tween = curr_tool.AddComponent<TweenScale> ();
		tween.from = scale;
		// A tool at scale 1 pulses between 1 and 1.2 every 0.15 seconds.
		tween.to = new Vector2 (scale.x + 0.2f, scale.y + 0.2f);
		tween.duration = 0.15f;
		tween.enabled = true;
		tween.style = UITweener.Style.PingPong;

		yield return new WaitForSeconds (0.2f);
		// Vector4.one converts to opaque white, clearing any tint the Image had.
		curr_tool.transform.GetComponent<UnityEngine.UI.Image> ().color = Vector4.one;

		yield return new WaitForSeconds (0.4f);
		// Destroying the tween and restoring the saved scale ends the ping-pong at its starting
		// size wherever it stopped.
		Destroy (tween);
		curr_tool.transform.localScale = scale;
	}

	IEnumerator Pop(GameObject tool)
	{
		Vector3 tool_scale = tool.transform.localScale;

		iTween.ScaleTo (tool, iTween.Hash (
			"scale", new Vector3(tool_scale.x + 0.15f, tool_scale.y + 0.15f, tool_scale.z + 0.15f),
			"time", 0.15f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (tool, iTween.Hash (
			"scale", new Vector3(tool_scale.x, tool_scale.y, tool_scale.z),
			"time", 0.15f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
	}

	public void PlayFinishParticles(GameObject collider, Vector3 pos)
	{
		SoundController._SC.particlesEffect ();
		// The particle system is reparented, so each call moves it under the newest object.
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = pos;
		FinishParticles.Play ();
	}

	public void GameplayEnd()
	{
		// Tray out animation.
		iTween.MoveTo (tray, iTween.Hash (
			"x", 800,
			"time", 0.4f,
			"islocal", true,
			"easetype", iTween.EaseType.easeInBack));

		iTween.MoveTo (wellDone, iTween.Hash (
			"position", new Vector3(0, 0, 0),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutBack,
			"delay", 1.5f));
		SoundController._SC.Invoke ("PlayPopupWooshSound", 1.5f);
		SoundController._SC.Invoke ("PlayGoodJobSound", 2f);

		MyUtils.SetBool (nextGameplayPref, true);
	}

	public void DoneClick()
	{
		SoundController._SC.PlayButtonTap ();
		StartCoroutine (ChangeScene ());
		// The number is set before the coroutine's first wait, so it is already 5 when the
		// selection screen loads.
		MyUtils.SetInt (MyConstants.GAMEPLAY_NO, 5);
	}

	IEnumerator ChangeScene()
	{
		yield return new WaitForSeconds (0.2f);

		// Initiate fade screen.
		Fade._Fade.FadeInFadeOut ();
		Exit.stopAtLoading = true;

		yield return new WaitForSeconds (0.8f);
		UnityEngine.SceneManagement.SceneManager.LoadScene("SelectionScreen");
	}
}
