/*
 * Handles a tray tool dragged onto the object named ShockCollider. Before the hit it drags like
 * the other tray tools: BeginDrag shows the moving tool and hint, Drag follows the pointer while
 * the tag is not Untagged, and EndDrag tweens it back. On a hit the tool is locked, parented to
 * the collider and scaled by a TweenScale. ShockBack then runs a 5.5 s timed sequence that plays a
 * sound, returns the tool to the tray, unlocks the rib cage for dragging and calls TrayBack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class G2_D_Shock : MonoBehaviour {

    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;
    GameObject cap;

    public Vector3 returnPosition;
    ToolsManager_2 _toolsmanager;
    public GameObject rib_cage;

    public GameObject hint;

    GameObject shock_coll;

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();

        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if( collider.name == "ShockCollider")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            // Parenting to the collider makes the local target (0,-70,0) relative to it. ShockBack
            // later reparents the tool to bottom_tray before tweening to returnPosition, which is
            // local to the tray.
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f,-70f,0f), "time", 0.25f, "islocal", true));
            moving_tool.GetComponent<TweenScale>().enabled = true;

            StartCoroutine(ShockBack());

            hint.SetActive(false);

             // Kept so the finish particles at the end of ShockBack play on this collider.
             shock_coll = collider.gameObject;
        }
    }

    IEnumerator ShockBack()
    {
        // Timeline from the hit: the sound plays at 1.5 s, scaling stops at 4.5 s and the return
        // starts at 5.5 s. The tray image is back at 5.75 s and TrayBack runs at 5.8 s.
        yield return new WaitForSeconds(1.5f);
        SoundController._SC.PlayCurrentSound();

        yield return new WaitForSeconds(3f);
        moving_tool.GetComponent<TweenScale>().enabled = false;

        yield return new WaitForSeconds (1f);

        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        rib_cage.tag = "MoveToolTag";
        rib_cage.transform.GetChild(0).gameObject.SetActive(true);

        _toolsmanager.Invoke("TrayBack", 0.3f);

         _toolsmanager.PlayFinishParticles(shock_coll, new Vector3(0f,0f,-100f));
    }

    public void BeginDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint.SetActive(true);
        }
    }

    public void Drag()
    {
        if(gameObject.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y,10f));           
        }
    }

    public void EndDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            hint.SetActive(false);
            Invoke("ChangeImages", 0.21f);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
