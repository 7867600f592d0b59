/*
 * Moves a needle that sits as a child of its own tray and only follows the pointer through Drag.
 * Each hit on a collider tagged NeedleColliderTag untags both the needle and the tray, snaps the
 * needle to that stitch point and plays a stitch motion that reveals the point's child 0. After
 * each of the first six stitches the needle is re-tagged and its collider re-enabled. The seventh
 * moves the tray to a fixed spot and, 0.1 s later, brings the needle home, sends the tray back and
 * enables the bandage colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_NeedleCollision : MonoBehaviour
{
    /// <summary>
    /// Counts stitches from this component alone and is never reset.
    /// </summary>
    int sewed;
    GameObject tray_sew;
    public Vector3 returnPosition;
    ToolsManager_knee _toolsmanager;
    public GameObject bandage_colliders;
    // Start is called before the first frame update
    void Start()
    {
        tray_sew = this.gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_knee>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "NeedleColliderTag")
        {
            sewed++;
            // Untagging the tray here as well locks out any drag input that checks the tray's tag.
            tray_sew.tag = "Untagged";
            this.gameObject.tag = "Untagged";
            collider.transform.SetAsLastSibling();
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.parent = collider.transform;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 353, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));

            StartCoroutine(NeedleAnimation(collider.gameObject));
        }
    }

    IEnumerator NeedleAnimation(GameObject coll)
    {
        // The 0.31 s wait covers the 0.25 s snap and rotate before the next motion starts.
        yield return new WaitForSeconds(.31f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-18f, 24f, 0f), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 297, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(.2f);
        coll.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(.15f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(25f, -5f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.3f);
        // Works like the other needle: stitches 1 to 6 re-arm the needle, and only the seventh,
        // since the count must equal 7, runs the finish branch.
        if (sewed != 7)
        {
            this.gameObject.tag = "MoveToolTag";
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            // The tray is placed at local (-12, 62) before NeedleBack reparents the needle to it,
            // so returnPosition is measured from there.
            tray_sew.transform.localPosition = new Vector3(-12f, 62f, 0f);
            Invoke("NeedleBack", .1f);
        }
    }
    void NeedleBack()
    {
        // The needle must go back under tray_sew first, because returnPosition is local to the
        // tray.
        this.gameObject.transform.parent = tray_sew.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        _toolsmanager.Invoke("TrayBack", 0.5f);
        bandage_colliders.SetActive(true);
    }
    public void Drag()
    {
        if (this.gameObject.tag != "Untagged")
        {
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    void ChangeImages()
    {
        // Shows the tray's image and hides the needle's own image once the 0.25 s return has
        // played.
        tray_sew.GetComponent<Image>().enabled = true;
        this.gameObject.GetComponent<Image>().enabled = false;
    }
}
