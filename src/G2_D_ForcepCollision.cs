/*
 * Latches one half of a dragged forceps into its matching slot and then opens the wound when the
 * bottom half lands. Each half runs this script and only reacts when its own GameObject name and
 * the collider's name form a top or bottom pair. On a match, both trigger colliders are turned off
 * so the slot latches once, and the half is reparented to the slot before being tweened into
 * place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_ForcepCollision : MonoBehaviour
{
    private GameObject tray_forcep;
    private G1_D_Forcep _forcep;
    public GameObject f_top;
    public GameObject f_bottom;
    public Image openwound_img;
    public Image mask_img;
    private ToolsManager_2 _toolsManager;
    private RibSugery_Manager _surgeryManager;
    void Start()
    {
        // The tray forceps is this half's parent at start, so it is cached here before
        // OnTriggerEnter2D reparents the half to a slot.
        tray_forcep = transform.gameObject.transform.parent.gameObject;
        _toolsManager = FindObjectOfType<ToolsManager_2>();
        _forcep = FindObjectOfType<G1_D_Forcep>();
        _surgeryManager = FindObjectOfType<RibSugery_Manager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (gameObject.name == "forcep_top" && collider.name== "forcepColl_top")
        {
            _forcep.hasRightCollided = true;

            GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            // Local (0, 72) is measured from the slot, because the half was just reparented to it.
            // The bottom half uses -72, so the two halves sit 144 units apart.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 72, 0), "time", 0.25f, "islocal", true));
            collider.transform.GetChild(0).gameObject.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
        else if (gameObject.name == "forcep_bottom" && collider.name == "forcepColl_bottom")
        {
            tray_forcep.tag = "Untagged";
            // G1_D_Forcep.EndDrag skips the untagged tray, so the hint is hidden here.
            _forcep.hint_left.SetActive(false);
            _forcep.hasRightCollided = true;

            GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, -72, 0), "time", 0.25f, "islocal", true));
            collider.transform.GetChild(0).gameObject.SetActive(false);
            SoundController._SC.PlayCollisionSound();

            // Only the bottom branch starts the spreading animation.
            StartCoroutine(StrecherAnimation());
        }
    }

    IEnumerator StrecherAnimation()
    {
        // The 0.3 s wait lets the 0.25 s snap tween finish first.
        yield return new WaitForSeconds(0.3f);
        // Top goes from 72 to 83 and bottom from -72 to -83, which widens the gap by 22 units.
        // Over the same 1.2 s the wound image grows to full height.
        iTween.MoveTo(f_top, iTween.Hash("y", 83, "time", 1.2f, "islocal", true));
        iTween.MoveTo(f_bottom, iTween.Hash("y", -83, "time", 1.2f, "islocal", true));
        iTween.ScaleTo(openwound_img.gameObject, iTween.Hash("y", 1 , "time", 1.2f, "islocal", true));
        SoundController._SC.particlesEffect();
        yield return new WaitForSeconds(1.2f);
        // This runs after the 1.2 s wait, so the tray returns and the rib zoom starts only once
        // the spreading tweens are done.
        _toolsManager.TrayBack();
        _surgeryManager.ZoomRib();
    }

    IEnumerator StrecherBack() {
        yield return new WaitForSeconds(2.5f);
        iTween.MoveTo(f_top, iTween.Hash("position", new Vector3(0, 72, 0), "time", 1.1f,"islocal",true));
        iTween.MoveTo(f_bottom, iTween.Hash("position", new Vector3(0, -72, 0), "time", 1.1f,"islocal",true));
        iTween.ScaleTo(openwound_img.gameObject, iTween.Hash("y", 0.2f, "time", 1.1f, "islocal", true));
        yield return new WaitForSeconds(1.1f);
        SoundController._SC.PlayPopupWooshSound();
        iTween.MoveTo(f_top, iTween.Hash("y", 800, "time", 2f, "islocal", true));
        iTween.MoveTo(f_bottom, iTween.Hash("y", -800, "time", 2f, "islocal", true));
        yield return new WaitForSeconds(1);
        _toolsManager.BringTray();
    }
}
