/*
 * Switches between the character view and one or two zoomed views by toggling their root objects.
 * Each switch waits 1 s after starting a screen fade so the swap happens under the fade. Tool
 * scripts start the delayed coroutines by name with a float delay, so renaming them breaks those
 * calls. Two fade singletons are used: Fade._Fade by the undelayed pair and FadeSP._fade by the
 * delayed ones.
 */
using UnityEngine;
using System.Collections;

public class SwitchScene : MonoBehaviour {

	public GameObject CharaterScene,ZoomScene,ZoomScene2;
	private MoveTool _moveTool;
	private FE_FSurgery_Manager _FSurgeryManager;

	void Start () {
		_moveTool = FindObjectOfType<MoveTool>();
		_FSurgeryManager = FindObjectOfType<FE_FSurgery_Manager>();
	}

	public void SwitchtoZoom()
	{
		StartCoroutine(SwitchToZoom_E());
	}

	public IEnumerator SwitchToZoom_E()
	{
		// GameObject.Find only finds active objects, so "hand_hint" must be active when this runs.
		GameObject.Find("hand_hint").SetActive(false);
		Fade._Fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		CharaterScene.SetActive(false);
		ZoomScene.SetActive(true);
		// The surgery manager's EnableTool is started by name once the zoom scene is showing.
		_FSurgeryManager.StartCoroutine("EnableTool");
	}

	public IEnumerator SwitchToChar_E()
	{
		Fade._Fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		CharaterScene.SetActive(true);
		ZoomScene.SetActive(false);
	}

	public IEnumerator SwitchToZoomScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		FadeSP._fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		CharaterScene.SetActive(false);
		ZoomScene.SetActive(true);
	}

	public IEnumerator SwitchToCharScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		FadeSP._fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		CharaterScene.SetActive(true);
		ZoomScene.SetActive(false);
	}

	/// <summary>
	/// Goes from the first zoom view to the second; SwitchToCharScene_2 returns from the second
	/// straight to the character view.
	/// </summary>
	public IEnumerator SwitchToZoomScene_2(float delay)
	{
		yield return new WaitForSeconds(delay);
		FadeSP._fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		ZoomScene.SetActive(false);
		ZoomScene2.SetActive(true);
	}

	public IEnumerator SwitchToCharScene_2(float delay)
	{
		yield return new WaitForSeconds(delay);
		FadeSP._fade.FadeInFadeOut();
		yield return new WaitForSeconds(1);
		ZoomScene2.SetActive(false);
		CharaterScene.SetActive(true);
	}
}
