/*
 * Applies the antiseptic. Lifting the bottle leaves its cap on the tray. Dropping the bottle on
 * the medicine slot tilts it to pour while particles play and the medicine patch grows. Afterwards
 * the cap goes back on and the tray is sent away. The cap moves between bottle and tray by
 * reparenting, and its image is shown only while the bottle is out. MedicineBack leaves the tag
 * Untagged, so the bottle stays locked after a completed application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_Medicine : MonoBehaviour
{
    private GameObject bottom_tray;
    private Image tray_img;
    private GameObject moving_tool;
    private GameObject cap;
    public Vector3 returnPosition;
    private ToolsManager_2 _toolsmanager;
    public ParticleSystem medicinePartices;
    public GameObject hint;
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        // Cached here because BeginDrag reparents the cap to the tray, after which it is no longer
        // child 1.
        cap = gameObject.transform.GetChild(1).gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name== "MedicineCollider")
        {
            print("Medicine Collision");
            gameObject.tag = "Untagged";
            gameObject.transform.parent = collider.transform;
            GetComponent<BoxCollider2D>().enabled = false;
            // Both colliders go off, so the slot and the bottle can only meet once.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(83, 135, 0), "time", 0.2, "islocal", true,"easetype",iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 45, "time", 0.2, "islocal", true,"easetype",iTween.EaseType.linear));
            hint.SetActive(false);
            StartCoroutine(MedicineAnimation(collider.transform.GetChild(0).gameObject));
        }
    }

    IEnumerator MedicineAnimation(GameObject medicine)
    {
       SoundController._SC.PlayPyodineSound();
       yield return new WaitForSeconds(0.25f);
       medicinePartices.Play();
       // Grows to full scale over 0.8 s. The 1 s wait that follows lets it finish before the
       // particles stop.
       iTween.ScaleTo(medicine, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.8f, "islocal", true,"easetype",iTween.EaseType.linear));
       yield return new WaitForSeconds(1);
       medicinePartices.Stop();
       yield return new WaitForSeconds(0.2f);
       MedicineBack();
       // This runs after MedicineBack, so the finish effect plays while the bottle tweens home.
       _toolsmanager.PlayFinishParticles(medicine, new Vector3(0, 35, -100));
    }

    void MedicineBack()
    {
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25f, "islocal", true));
        // The cap rejoins the bottle at the same (0, 115) spot PutCap uses, with its rotation
        // cleared.
        cap.transform.parent = gameObject.transform;
        iTween.MoveTo(cap, iTween.Hash("position", new Vector3(0, 115, 0), "time", 0.25f, "islocal", true));
        iTween.RotateTo(cap, iTween.Hash("z", 0, "time", 0.25f, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        _toolsmanager.Invoke("TrayBack", 0.3f);

    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            hint.SetActive(true);
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            // Parenting the cap to the tray keeps it at (-170, -10) while the bottle follows the
            // pointer.
            cap.transform.parent = bottom_tray.transform;
            cap.GetComponent<Image>().enabled = true;
            iTween.MoveTo(cap, iTween.Hash("position", new Vector3(-170, -10, 0), "time", 0.25f, "islocal", true));
        }
    }

    public void Drag()
    {
        if (gameObject.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }
    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
            PutCap();
            Invoke("ChangeImages", 0.21f);
            hint.SetActive(false);
        }
    }

    void PutCap() {
        cap.transform.parent = gameObject.transform;
        iTween.MoveTo(cap, iTween.Hash("position", new Vector3(0, 115, 0), "time", 0.25f, "islocal", true));
    }
    void ChangeImages()
    {
        tray_img.enabled = true ;
        moving_tool.SetActive(false);
        // Hiding the cap pairs with showing it in BeginDrag, so it is visible only while the
        // bottle is out.
        cap.GetComponent<Image>().enabled = false;
    }
}
