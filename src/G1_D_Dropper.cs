/*
 * Runs a dropper that is dragged to two spots, "DropperCollider_lower" and
 * "DropperCollider_upper", and squeezes two drops onto each. Contact parks the tool on the spot
 * and arms its inner moving tool by tagging it, which DropperPress checks. Each press hides the
 * tool image, shows its first child and animates the shared drop object; the tag comes back when
 * the drop animation ends, so the next press counts. The second drop on a spot sends the dropper
 * home through DropperBack, whose ChangeImages re-enables dragging. After the second spot,
 * TrayBack is requested from the tools manager. DropperUnpress restores the images that the press
 * swapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Dropper : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;
    GameObject cap;
    public Vector3 returnPosition;

    ToolsManager_knee _toolsmanager;

    public GameObject drop;

    /// <summary>
    /// Spots reached so far; DropperBack treats 2 as both done.
    /// </summary>
    private int collision_no;
    /// <summary>
    /// Drops on the current spot, reset to 0 in DropperBack.
    /// </summary>
    private int drop_no;
    public GameObject hint_lower;
    public GameObject hint_upper;

    /// <summary>
    /// Last spot reached, used as the origin of the finish particles.
    /// </summary>
    GameObject this_collider;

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
        if (collider.name == "DropperCollider_lower" || collider.name == "DropperCollider_upper")
        {
            this.gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(40f, 100f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

            moving_tool.tag = "MoveToolTag";
            collision_no += 1;

            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            this_collider = collider.gameObject;
            // EndDrag skips the untagged tool, so the hints are hidden here.
            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
        }
    }

    public void DropperPress()
    {
        if (moving_tool.tag != "Untagged")
        {
            drop_no += 1;
            // Untagging during the animation makes extra presses do nothing until DropAnimation
            // tags the tool again.
            moving_tool.tag = "Untagged";
            moving_tool.GetComponent<Image>().enabled = false;
            moving_tool.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(DropAnimation());
            SoundController._SC.PlayDropperSound();
        }
    }

    public void DropperUnpress()
    {
        moving_tool.GetComponent<Image>().enabled = true;
        moving_tool.transform.GetChild(0).gameObject.SetActive(false);
    }

    IEnumerator DropAnimation()
    {
        iTween.ScaleTo(drop, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "islocal", true));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(drop, iTween.Hash("y", -130, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.21f);
        drop.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, false);
        yield return new WaitForSeconds(0.5f);
        moving_tool.tag = "MoveToolTag";
        // The drop is reset to zero scale, full alpha and its start position, so the next press
        // replays from the same state.
        drop.transform.localScale = Vector3.zero;
        drop.transform.GetComponent<Image>().CrossFadeAlpha(1, 0, false);
        drop.transform.localPosition = new Vector3(-54f, -77f, 0f);

        // Example: the first press on a spot leaves drop_no at 1 with the tool re-armed; the
        // second makes it 2 and sends the dropper back.
        if (drop_no == 2)
        {
            // DropperBack runs after the re-tag above, so its own untagging is the value that
            // stays.
            DropperBack();
            _toolsmanager.PlayFinishParticles(this_collider, new Vector3(0, 0, -100));
        }
    }

    void DropperBack()
    {

        this.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        Invoke("ChangeImages", 0.25f);

        drop_no = 0;
        // Disarmed until the next spot, so a press while the dropper returns counts no drop.
        moving_tool.tag = "Untagged";
        // Example: after the lower spot collision_no is 1 and the dropper only returns; after the
        // upper spot it is 2 and TrayBack follows 0.5 s later.
        if (collision_no == 2)
            _toolsmanager.Invoke("TrayBack", 0.5f);
    }

    public void BeginDrag()
    {
        if ((this.tag != "Untagged") && (canMove == false))
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint_lower.SetActive(true);
            hint_upper.SetActive(true);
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
            Invoke("ChangeImages", 0.21f);
            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
        // Restoring the collider and tag here undoes the untagging in OnTriggerEnter2D, so
        // BeginDrag works again after either a plain drag end or a finished spot.
        GetComponent<BoxCollider2D>().enabled = true;
        this.gameObject.tag = "MoveToolTag";
        canMove = false;
    }
}
