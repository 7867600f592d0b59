/*
 * Belongs to each of the two forcep halves, told apart by object name, and snaps a half onto its
 * matching target. The right half only attaches. The left half also untags the tray forcep so its
 * drag handlers stop. After 0.25 s it spreads both halves outward, scales the open-wound and mask
 * images to x = 1 and asks the tools manager for TrayBack. StrecherBack reverses that: it moves
 * the halves back in, scales the images to x = 0, slides the halves further out and brings the
 * tray back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_ForcepCollision : MonoBehaviour
{
    /// <summary>
    /// The parent at start is the draggable tray forcep whose tag is cleared when the left half
    /// connects.
    /// </summary>
    GameObject tray_forcep;
    /// <summary>
    /// FindObjectOfType returns the first G1_D_Forcep it finds; its hasRightCollided and hint_left
    /// are written from here.
    /// </summary>
    G1_D_Forcep _forcep;

    public GameObject f_left;
    public GameObject f_right;

    public Image openwound_img;
    public Image mask_img;

    ToolsManager_knee _toolsManager;


    // Use this for initialization
    void Start()
    {
        tray_forcep = transform.parent.gameObject;
        _toolsManager = FindObjectOfType<ToolsManager_knee>();
        _forcep = FindObjectOfType<G1_D_Forcep>();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Each branch pairs this half's name with its own target name, so a half touching the
        // other half's target does nothing.
        if (this.gameObject.name == "forcep_right" && collider.name == "forcepColl_right")
        {
            _forcep.hasRightCollided = true;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.parent = collider.transform;

            // The half sits 135 units right of the target's centre; StrecherAnimation moves the
            // halves to ±235, and StrecherBack brings them to ±135 and then ±550.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(135, 0, 0), "time", 0.25, "islocal", true));
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            SoundController._SC.PlayCollisionSound();
        }
        else if (this.gameObject.name == "forcep_left" && collider.name == "forcepColl_left")
        {
            tray_forcep.tag = "Untagged";
            // G1_D_Forcep.EndDrag skips the untagged tray, so the hint is hidden here.
            _forcep.hint_left.SetActive(false);
            _forcep.hasRightCollided = true;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.parent = collider.transform;

            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-135, 0, 0), "time", 0.25, "islocal", true));

            StartCoroutine(StrecherAnimation());

            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            SoundController._SC.PlayCollisionSound();
        }
    }

    IEnumerator StrecherAnimation()
    {
        // Waits for the 0.25 s snap tween before spreading the halves.
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(f_left, iTween.Hash("x", -235, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(f_right, iTween.Hash("x", 235, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(openwound_img.gameObject, iTween.Hash("x", 1, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(mask_img.gameObject, iTween.Hash("x", 1, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        SoundController._SC.particlesEffect();
        _toolsManager.TrayBack();
    }

    IEnumerator StrecherBack()
    {
        // The 0.8 s pause comes before the halves close and the images shrink back to zero width.
        yield return new WaitForSeconds(0.8f);
        iTween.MoveTo(f_left, iTween.Hash("x", -135, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(f_right, iTween.Hash("x", 135, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(openwound_img.gameObject, iTween.Hash("x", 0, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(mask_img.gameObject, iTween.Hash("x", 0, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        SoundController._SC.PlayPopupWooshSound();

        iTween.MoveTo(f_left, iTween.Hash("x", -550, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(f_right, iTween.Hash("x", 550, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Waits for the 0.25 s slide-out to finish before the tray is brought back.
        yield return new WaitForSeconds(0.25f);

        _toolsManager.BringTray();
    }
}
