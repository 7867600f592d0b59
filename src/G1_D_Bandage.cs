/*
 * Lets the player drag a bandage from the tray onto the object named "BandageCollider" and plays
 * its wrapping animation. The public drag handlers work in the order BeginDrag, Drag, EndDrag:
 * canMove keeps Drag idle until BeginDrag has enabled the collider and shown the hints. On contact
 * the tool is parked on the target. A coroutine then pulls it down while stretching the target's
 * second child to full height. BandageBack returns the tool, shows the bandage on the character
 * and asks the tools manager to run GameplayEnd 0.3 s later. Clearing the tag on contact makes
 * every drag handler ignore further input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Bandage : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;
    GameObject cap;
    /// <summary>
    /// Local position in the tray's space that the tool tweens back to after a plain drag or after
    /// bandaging.
    /// </summary>
    public Vector3 returnPosition;

    ToolsManager_knee _toolsmanager;

    GameObject bandage;

    public GameObject bandage_onChar;

    public GameObject[] hints;

    /// <summary>
    /// Set by BeginDrag and cleared by EndDrag, so a Drag without a prior BeginDrag moves nothing.
    /// </summary>
    bool canMove = false;

    // Use this for initialization
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = transform.GetChild(0).gameObject;
        bottom_tray = transform.parent.gameObject;

        _toolsmanager = FindObjectOfType<ToolsManager_knee>();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.name == "BandageCollider")
        {
            this.gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(20, 150, 0), "time", 0.25f, "islocal", true));

            // The target's second child is the strip that BandageAnimation scales to y = 1 while
            // the tool slides down.
            bandage = collider.transform.GetChild(1).gameObject;

            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            // EndDrag skips the untagged tool, so the hints are hidden here.
            for (int i = 0; i < hints.Length; i++)
                hints[i].SetActive(false);
            SoundController._SC.PlayBandageSound();
            StartCoroutine(BandageAnimation());
        }
    }

    IEnumerator BandageAnimation()
    {
        yield return new WaitForSeconds(1);
        // Both tweens take 1.2 s; the 1.3 s wait lets them finish before the tool returns.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", -315, "time", 1.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(bandage, iTween.Hash("y", 1f, "time", 1.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.3f);
        BandageBack();
    }

    void EnableBandageDrag()
    {
        moving_tool.tag = "MoveToolTag";
    }

    public void BeginDrag()
    {
        if ((this.tag != "Untagged") && (canMove == false))
        {
            // While dragging, the tray picture is swapped for the active moving tool; ChangeImages
            // swaps them back.
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            iTween.RotateTo(moving_tool, iTween.Hash("z", -90, "time", 0.25f, "islocal", true));

            for (int i = 0; i < hints.Length; i++)
                hints[i].SetActive(true);
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
        }
    }

    public void Drag()
    {
        if ((this.tag != "Untagged") && (canMove == true))
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    }

    public void EndDrag()
    {
        if (this.tag != "Untagged")
        {
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            iTween.RotateTo(moving_tool, iTween.Hash("z", 0, "time", 0.25f, "islocal", true));
            Invoke("ChangeImages", 0.21f);

            for (int i = 0; i < hints.Length; i++)
                hints[i].SetActive(false);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }

    void BandageBack()
    {
        // The tool is reparented to the tray first, so returnPosition is read in the tray's local
        // space.
        this.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        bandage_onChar.SetActive(true);
        _toolsmanager.Invoke("GameplayEnd", 0.3f);
    }
}
