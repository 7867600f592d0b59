/*
 * Runs the suturing needle, which stitches a fixed set of points one at a time. While the needle
 * is held, BeginDrag shows every stitch hint. Each trigger with a collider tagged
 * NeedleColliderTag counts one stitch, disables that point and parents the needle to it.
 * NeedleAnimation then moves and rotates the needle, reveals the stitch graphic, puts the needle
 * back under the tray and re-arms it for the next point. On the seventh stitch it returns the
 * needle, sends the tray back, enables the bandage colliders and hides the hints. As in the other
 * tools, an "Untagged" tag locks the drag handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Needle : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool, cap;
    public Vector3 returnPosition;
    ToolsManager_knee _toolmanager;
    /// <summary>
    /// Counts completed stitches and is only ever incremented, so it counts every trigger hit
    /// during the object's lifetime.
    /// </summary>
    int sewed;
    public GameObject bandage_colliders;

    public GameObject[] needle_hint;
    bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        tray_img = this.gameObject.GetComponent<Image>();
        moving_tool = this.gameObject.transform.GetChild(0).gameObject;
        bottom_tray = this.gameObject.transform.parent.gameObject;
        _toolmanager = FindObjectOfType<ToolsManager_knee>();
    }
 
    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "NeedleColliderTag")
        {
            sewed++;
            this.gameObject.tag = "Untagged";
            // Moving the stitch point to the last sibling draws it and the needle above the other
            // UI siblings.
            collider.transform.SetAsLastSibling();
            // Disabling the point's collider means each point can be stitched only once.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.parent = collider.transform;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.2f, "islocal", true));
            StartCoroutine(NeedleAnimation(collider.gameObject));
            // Child 1 of the stitch point is its marker, which is hidden as soon as the needle
            // lands on it.
            collider.transform.GetChild(1).GetComponent<Image>().enabled = false;
        }
    }
    IEnumerator NeedleAnimation(GameObject stitch)
    {
        // Waits just past the 0.2 s snap tween before the stitching motion starts.
        yield return new WaitForSeconds(.21f);
        SoundController._SC.PlayStitchesSound();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0f, 20f, 0f), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 308, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(.2f);
        // Child 0 of the stitch point is the finished stitch graphic, which appears halfway
        // through the motion.
        stitch.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(.05f);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0f, 25f, 0f), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.3f);
        // Setting the parent keeps the needle's world position, so it stays where it is but
        // belongs to the tray again.
        this.gameObject.transform.parent = bottom_tray.transform;
        // The count must equal 7 exactly. After stitches 1 to 6 the tag and collider come back so
        // the needle can be dragged to the next point, and the seventh triggers the finish steps.
        if(sewed != 7)
        {
            // Restoring a tag other than "Untagged" unlocks BeginDrag, Drag and EndDrag again.
            this.gameObject.tag = "MoveToolTag";
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            SoundController._SC.particlesEffect();
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
            // Delayed by 0.25 s to match the return tween.
            Invoke("ChangeImages", 0.25f);
            _toolmanager.Invoke("TrayBack", 0.5f);
            // The bandage colliders are turned on only after all seven stitches are done.
            bandage_colliders.SetActive(true);
            // EndDrag skipped the untagged needle, so the hints are hidden here.
            for (int i = 0; i < needle_hint.Length; i++)
            {
                needle_hint[i].SetActive(false);
            }
        }
    }
    public void BeginDrag()
    {
        if ((this.gameObject.tag != "Untagged") && (!canMove))
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            // Shows every stitch hint while the needle is held, and EndDrag or the seventh stitch
            // hides them again.
            for(int i=0;i< needle_hint.Length; i++)
            {
                needle_hint[i].SetActive(true);
            }
            GetComponent<Collider2D>().enabled = true;
            canMove=true;
        }
    }
    public void Drag()
    {
        if((this.gameObject.tag != "Untagged")&&(canMove))
        {
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    public void EndDrag()
    {
        if (this.gameObject.tag != "Untagged")
        {
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
            // The 0.21 s delay lets the 0.25 s return tween nearly finish before the tray image
            // comes back.
            Invoke("ChangeImages", .21f);

            for (int i = 0; i < needle_hint.Length; i++)
            {
                needle_hint[i].SetActive(false);
            }
        }
    }
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
        // Resets canMove so the needle can be picked up again.
        canMove = false;
    }
}
