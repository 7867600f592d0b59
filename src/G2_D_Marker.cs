/*
 * Draws the incision line. The marker is dragged to its slot and snapped into place tilted to 140
 * degrees. Rightward pointer motion then fills the marker line image while sliding the marker
 * along it. The marker's tag locks ordinary dragging after the snap, and moving_tool's tag, set
 * half a second later, enables the stroke in Marker_Drag. Once the line is full, the marker
 * returns and the tools manager sends the tray back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_Marker : MonoBehaviour
{
    private GameObject bottom_tray;
    private Image tray_img;
    private GameObject moving_tool;
    private GameObject cap;
    public Vector3 returnPosition;
    private ToolsManager_2 _toolsmanager;
    public Image markerline_img;
    public GameObject hint;
    Vector2 LastPosition;

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "MarkerCollider")
        {
            print("Marker Collision!");
            // Nothing in this class turns this collider back on, so the marker latches its slot
            // once.
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.tag = "Untagged";
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-148, 70, 0), "time", 0.5f, "islocal", true,"easetype",iTween.EaseType.easeInOutSine));
            // This rotation has no islocal flag, so it turns to 140 degrees in world space, unlike
            // the local tweens around it.
            iTween.RotateTo(gameObject, iTween.Hash("z", 140,"time",0.5f, "easetype", iTween.EaseType.easeInOutSine));
            // 0.5 s equals the snap tween, so the stroke becomes active as the marker settles.
            Invoke("ChangeTag", 0.5f);
            SoundController._SC.PlayInjectionInsertSound();
            hint.SetActive(false);
        }
    }

    void ChangeTag()
    {
        moving_tool.tag = "MoveToolTag";
    }

    public void  Marker_Drag()
    {
        if (moving_tool.tag != "Untagged")
        {
            // Each counted rightward call advances the marker 2.8 local units and the fill by
            // 0.007. From empty, about 143 calls move the marker about 400 units along the line.
            if (Input.mousePosition.x > LastPosition.x && markerline_img.fillAmount < 1f)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + 2.8f, gameObject.transform.localPosition.y, 0);
                markerline_img.fillAmount += 0.007f;
                if (markerline_img.fillAmount >= 1f)
                {
                    // Locking moving_tool here stops further strokes once the fill is complete.
                    moving_tool.tag = "Untagged";
                    SoundController._SC.particlesEffect();
                    StartCoroutine(MarkerBack());
                }
            }
        }
        // Stored on every call, so the next comparison uses the latest pointer x.
        LastPosition = Input.mousePosition;
    }

    IEnumerator MarkerBack()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25f, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        _toolsmanager.Invoke("TrayBack",0.3f);
    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            hint.SetActive(true);
            tray_img.enabled = false;
            moving_tool.SetActive(true);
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
