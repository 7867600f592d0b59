/*
 * Drives a cotton tool rubbed across the object named "medicine". Each trigger entry counts as one
 * rub and plays a sound, and the fifteenth entry completes the step. Completion clears the tag to
 * freeze the drag handlers, disables both colliders and scales the medicine up. It then starts a
 * coroutine that plays particles, fades the medicine out, returns the tool and asks the tools
 * manager for TrayBack. EndDrag leaves the collider and tag alone, so the rub count carries over
 * from one drag to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Cotton : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;
    GameObject cap;
    public Vector3 returnPosition;

    ToolsManager_knee _toolsmanager;

    public GameObject hint;

    /// <summary>
    /// Rub count, never reset; only the exact value 15 completes the step, and the disabled
    /// colliders stop any further counting.
    /// </summary>
    private int collision_no;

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
        if (collider.name == "medicine")
        {
            collision_no += 1;
            SoundController._SC.PlayCottonBudrubbingSound();
            if (collision_no == 15)
            {
                this.gameObject.tag = "Untagged";
                collider.GetComponent<BoxCollider2D>().enabled = false;
                this.GetComponent<BoxCollider2D>().enabled = false;
                iTween.ScaleTo(collider.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
                hint.SetActive(false);
                StartCoroutine(CottonBack(collider.gameObject));
            }

        }


    }

    IEnumerator CottonBack(GameObject medicine)
    {
        yield return new WaitForSeconds(0.2f);
        _toolsmanager.PlayFinishParticles(medicine.gameObject,new Vector3(0,0,-100));
        // The 2 s fade keeps running while the tool starts its return 0.1 s later.
        medicine.GetComponent<Image>().CrossFadeAlpha(0, 2, false);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        // ChangeImages is timed to the 0.25 s return tween, swapping the tray picture back in as
        // the tool arrives.
        Invoke("ChangeImages", 0.25f);
        _toolsmanager.Invoke("TrayBack", 0.3f);
    }


    public void BeginDrag()
    {
        if (this.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint.SetActive(true);
        }
    }

    public void Drag()
    {
        if (this.tag != "Untagged")
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    }

    public void EndDrag()
    {
        if (this.tag != "Untagged")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", 0.21f);
            hint.SetActive(false);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
