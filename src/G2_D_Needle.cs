/*
 * Runs the stitching step. The needle is dragged to stitch points one at a time. Each hit plays a
 * short sewing swing and reveals a stitch. After the fourth hit the needle returns and the bandage
 * colliders are switched on. sewed counts hits, and allSewed makes the finishing block run once.
 * Between hits the needle is unlocked where it stands rather than sent to the tray, so the next
 * point can be reached directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_Needle : MonoBehaviour
{
    private GameObject bottom_tray;
    private Image tray_img;
    private GameObject moving_tool;
    private GameObject cap;
    public Vector3 returnPosition;
    private ToolsManager_2 _toolsmanager;
    private int sewed = 0;
    public GameObject bandage_colliders;
    public GameObject[] needle_hint;
    public GameObject eye;
    private bool allSewed;
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
        EnableEye();
        // Off until BeginDrag, so the resting needle cannot hit a stitch point.
        GetComponent<Collider2D>().enabled = false;
    }

    void EnableEye() {
        // Deactivating and then activating the eye triggers OnDisable and OnEnable on its
        // components, which restarts them.
        eye.SetActive(false);
        eye.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "NeedleColliderTag")
        {
            sewed++;
            gameObject.tag = "Untagged";
            // Moving the hit point last among its siblings draws it above them.
            collider.transform.SetAsLastSibling();
            // Each point's collider is switched off after its hit, so every point adds to sewed
            // once.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-15, 30, 0), "time", 0.2f, "islocal", true));
            StartCoroutine(NeedleAnimation(collider.gameObject));
            collider.transform.GetChild(1).GetComponent<Image>().enabled = false;
        }
    }

    IEnumerator NeedleAnimation(GameObject stitch)
    {
        // Waits out the 0.2 s snap before swinging.
        yield return new WaitForSeconds(0.21f);
        SoundController._SC.PlayStitchesSound();
        iTween.RotateTo(gameObject, iTween.Hash("z", -40, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.2f);
        // The stitch appears mid-swing, 0.2 s into the 0.25 s turn to -40 degrees.
        stitch.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.3f);
        // Reparenting keeps the world position, so the needle stays on the stitch while leaving
        // the hit point's hierarchy.
        gameObject.transform.parent = bottom_tray.transform;
        // Any hit other than the fourth restores the tag and collider so dragging continues from
        // here. The fourth hit takes the finishing branch.
        if (sewed != 4)
        {
            gameObject.tag = "MoveToolTag";
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else if(!allSewed)
        {
            allSewed = true;
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
            SoundController._SC.particlesEffect();
            Invoke("ChangeImages", 0.25f);
            // The 0.5 s delay gives the return tween and the particle effect time before the tray
            // leaves.
            _toolsmanager.Invoke("TrayBack", 0.5f);
            bandage_colliders.SetActive(true);
            // EndDrag skipped the untagged needle, so the hints are hidden here.
            for (int a = 0; a < needle_hint.Length; a++)
            {
                needle_hint[a].SetActive(false);
            }
        }
    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            for (int a = 0; a < needle_hint.Length; a++)
            {
                needle_hint[a].SetActive(true);
            }
            GetComponent<Collider2D>().enabled = true;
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
            Invoke("ChangeImages", 0.21f);
            for (int a = 0; a < needle_hint.Length; a++)
            {
                needle_hint[a].SetActive(false);
            }
            GetComponent<Collider2D>().enabled = false;
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
