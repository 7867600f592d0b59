/*
 * Runs the drag-and-drop medicine tool. BeginDrag hides the tray image, shows the moving tool,
 * parks the cap on the tray and turns on the trigger collider. Drag makes the tool follow the
 * pointer, and EndDrag sends it back if it was let go anywhere else. Touching the object named
 * MedicineCollider untags the tool, which makes all three drag handlers ignore input from then on.
 * It then plays a timed apply animation and returns the tool to the tray. The gameObject tag marks
 * whether the tool can still be used, canMove marks whether it is being held, and ChangeImages
 * restores the resting look once each return tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Medicine : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool, cap;
    public Vector3 returnPosition;
    ToolsManager_knee _toolsmanager;
    public ParticleSystem medicinePartices;
    public GameObject hint;
    /// <summary>
    /// Set by BeginDrag and cleared by EndDrag or ChangeImages, so a second BeginDrag during one
    /// hold does nothing.
    /// </summary>
    bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        tray_img = this.gameObject.GetComponent<Image>();
        // The hierarchy must hold the moving tool as child 0 and the cap as child 1, and the tray
        // must be the parent, because returnPosition is read in the tray's local space.
        moving_tool = this.gameObject.transform.GetChild(0).gameObject;
        bottom_tray = this.gameObject.transform.parent.gameObject;

        cap = this.gameObject.transform.GetChild(1).gameObject;

        _toolsmanager = FindObjectOfType<ToolsManager_knee>();
        // The trigger stays off while the tool rests, so it only fires while the tool is being
        // dragged.
        GetComponent<Collider2D>().enabled = false;
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.name == "MedicineCollider")
        {
            print("Medicine Collision");
            // Clearing the tag locks out BeginDrag, Drag and EndDrag, so releasing the pointer now
            // cannot pull the tool back mid-animation.
            this.gameObject.tag = "Untagged";
            // Reparenting to the target makes the local positions in the tweens below relative to
            // the target.
            this.gameObject.transform.parent = collider.transform;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(81f, 55f, 0f), "time", 0.25, "islocal", true));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 45, "time", 0.25, "islocal", true));
            // The target's child 0 is the object that grows as the medicine is applied.
            StartCoroutine(MedicineAnimation(collider.transform.GetChild(0).gameObject));
            hint.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
    }

    IEnumerator MedicineAnimation(GameObject medicine)
    {
        // Waits out the 0.25 s move and rotate so particles start only once the tool is in place.
        yield return new WaitForSeconds(0.25f);
        medicinePartices.Play();
        SoundController._SC.PlayPyodineSound();

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(81f, 280f, 0f), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(medicine, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.linear));

        // The two waits add up to 1.2 s, which outlasts the 0.8 s scale tween before the finish
        // particles play on the target's parent.
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(.2f);
        _toolsmanager.PlayFinishParticles(medicine.transform.parent.gameObject, new Vector3(0f, 50f, -100f));
        MedicineBack();
    }
    void MedicineBack()
    {
        // Returns the tool under the tray first, because returnPosition is a tray-local position.
        this.gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        PutCap();
        // The 0.25 s delay matches the return tween, so the images swap only after the tool has
        // landed.
        Invoke("ChangeImages", 0.25f);
        _toolsmanager.Invoke("TrayBack", 0.3f);
    }
    public void BeginDrag()
    {
        if ((this.gameObject.tag != "Untagged") && (!canMove))
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            // The cap moves onto the tray and shows its own image while the tool is held, and
            // PutCap takes it back on release.
            cap.transform.parent = bottom_tray.transform;
            cap.GetComponent<Image>().enabled = true;
            iTween.MoveTo(cap, iTween.Hash("position", new Vector3(-170f, -10f, 0f), "time", 0.25, "islocal", true));
            hint.SetActive(true);
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
        }
    }
    public void Drag()
    {
        if((this.gameObject.tag != "Untagged") && (canMove))
        {
            // The depth of 10 sets how far in front of the main camera the pointer position is
            // projected.
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    public void EndDrag()
    {
        if(this.gameObject.tag != "Untagged")
        {
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            PutCap();
            Invoke("ChangeImages", 0.21f);
            hint.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
        }
    }
    void PutCap()
    {
        // Reparenting the cap under the tool makes it travel with the tool, and the tween seats it
        // at local y 115.
        cap.transform.parent = this.gameObject.transform;
        iTween.MoveTo(cap, iTween.Hash("position", new Vector3(0f, 115f, 0f), "time", 0.25, "islocal", true));
        iTween.RotateTo(cap, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
    }
    void ChangeImages()
    {
        cap.GetComponent<Image>().enabled = false;
        tray_img.enabled = true;
        moving_tool.SetActive(false);
        // Turns the trigger collider back on once the tool is at rest.
        GetComponent<Collider2D>().enabled = true;
        canMove = false;
    }
}
