/*
 * Handles the zoom in and out of the knee view. ZoomKnee runs once per knee object, because it
 * untags the knee, then fades, shows the zoomed background and knee, scales the knee up and brings
 * in the tool tray. SwitchToCharScene waits, fades, hides the zoomed view and shows the character
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KneeSurgery_Manager : MonoBehaviour
{
    public GameObject myChar, zoom_bg, zoom_knee;
    ToolsManager_knee _toolsManager;
    // Start is called before the first frame update
    void Start()
    {
        _toolsManager = FindObjectOfType<ToolsManager_knee>();
    }

    public void ZoomKnee(GameObject knee)
    {
        // The tag acts as a one-shot latch, so repeated clicks on the same knee are ignored.
        if(knee.tag != "Untagged")
        {
            knee.tag = "Untagged";
            knee.transform.GetChild(0).gameObject.SetActive(false);
            StartCoroutine(ZoomKnee_E());
        }
    }

    IEnumerator ZoomKnee_E()
    {
        Fade._Fade.FadeInFadeOut();
        // Waits 0.8 s into the fade so the zoomed view appears while the screen is covered.
        yield return new WaitForSeconds(.8f);
        zoom_bg.SetActive(true);
        zoom_knee.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(zoom_knee, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Timing from the start: the fade begins at 0 s, the view appears at 0.8 s, the scale runs
        // from 1.3 s to 2.3 s, and BringTray runs at 2.4 s.
        yield return new WaitForSeconds(1.1f);
        _toolsManager.BringTray();
    }

    public void SwitchToCharScene()
    {
        StartCoroutine(SwitchToCharScene_E());
    }
    IEnumerator SwitchToCharScene_E()
    {
        // Waits 0.8 s before fading, and the swap back to the character happens 1 s into that
        // fade.
        yield return new WaitForSeconds(.8f);
        Fade._Fade.FadeInFadeOut();
        yield return new WaitForSeconds(1f);
        zoom_bg.SetActive(false);
        zoom_knee.SetActive(false);
        myChar.SetActive(true);
    }
}
