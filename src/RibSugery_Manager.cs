/*
 * Runs the timed transitions into and out of the zoomed view. ZoomRib fades, shows the zoom
 * background and knee one second later, scales the knee to full size over 1 s, then brings the
 * tray. SwitchToCharScene waits one second and fades. One second after that it hides the zoom view
 * and shows the character.
 */
using UnityEngine;
using System.Collections;

public class RibSugery_Manager : MonoBehaviour {

	public GameObject myChar, zoom_bg, zoom_knee;

	ToolsManager_2 _toolsManager;

	public GameObject hint;

	// Use this for initialization
	void Start () {
		_toolsManager = FindObjectOfType<ToolsManager_2>();
	}

	public void ZoomRib()
	{
		StartCoroutine(ZoomRib_E());

	}

	IEnumerator ZoomRib_E()
	{
		Fade._Fade.FadeInFadeOut();

		yield return new WaitForSeconds(1f);
        zoom_bg.SetActive(true);
        zoom_knee.SetActive(true);


		yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(zoom_knee, iTween.Hash("scale", new Vector3(1,1,1), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    	yield return new WaitForSeconds(1.1f);

		_toolsManager.BringTray();

	}

	public void SwitchToCharScene()
	{
		StartCoroutine(SwtichToCharScene_E());
	}

	IEnumerator SwtichToCharScene_E()
	{
		yield return new WaitForSeconds(1f);
		Fade._Fade.FadeInFadeOut();
		yield return new WaitForSeconds(1f);
        zoom_bg.SetActive(false);
        zoom_knee.SetActive(false);
        myChar.SetActive(true);
	}

}
