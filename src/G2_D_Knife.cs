/*
 * Runs the scalpel step. Dragging the knife onto its slot locks it there turned 90 degrees, and
 * then rightward pointer motion advances both the knife and the cut image's fill. Two tags gate
 * input. The knife's own tag locks ordinary dragging. moving_tool's tag, set half a second after
 * the snap, enables the stroke in KnifeDrag. When the fill reaches 1, KnifeBack returns the knife
 * and the tools manager takes the tray away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_Knife : MonoBehaviour
{
    private GameObject bottom_tray;
    private Image tray_img;
    private GameObject moving_tool;
    private GameObject cap;
    public Vector3 returnPosition;
    private ToolsManager_2 _toolsmanager;
    public Image cut_image,marker_line;
    public GameObject hint;
    public CharEye_Can _eye;
    Vector2 LastPosition;
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
        StopEyeAnim();
    }

    void StopEyeAnim() {
        // Application.loadedLevelName is the active scene's name, so _eye is only touched in the
        // Ribcage scene.
        if (Application.loadedLevelName == "Ribcage")
        {
            _eye.StopEyeAnim();
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "KnifeCollider")
        {
            print("Knife Collide");
            gameObject.tag = "Untagged";

            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(15, -11, 0), "time", 0.1f, "islocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", 90, "time", 0.1f, "islocal", true));
            cut_image.enabled = true;
            hint.SetActive(false);
            // The 0.5 s delay keeps KnifeDrag idle until well after the 0.1 s snap.
            Invoke("ChangeTag", 0.5f);
        }
    }

    void ChangeTag() {
        moving_tool.tag = "MoveToolTag";
    }

    public void KnifeDrag()
    {
        if (moving_tool.tag != "Untagged")
        {
            // A call counts only when pointer x is greater than at the previous call. Each counted
            // call moves the knife 0.8 local units and adds 0.007 to the fill. From empty, about
            // 143 calls complete the cut, which is roughly 114 units of travel.
            if (Input.mousePosition.x > LastPosition.x && cut_image.fillAmount < 1f)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + 0.8f, gameObject.transform.localPosition.y, 0);
                cut_image.fillAmount += 0.007f;
                if (cut_image.fillAmount >= 1f)
                {
                    moving_tool.tag = "Untagged";
                    SoundController._SC.particlesEffect();
                    StartCoroutine(KnifeBack());
                    marker_line.CrossFadeAlpha(0f, 1f, false);
                    // As first sibling, the cut's parent is drawn before, and so beneath, its UI
                    // siblings.
                    cut_image.transform.parent.SetAsFirstSibling();
                }
            }
        }
        // This is updated on every call, even while locked, so each comparison uses the latest
        // pointer.
        LastPosition = Input.mousePosition;
    }

    IEnumerator KnifeBack()
    {
        // A short pause lets the finish effect show before the knife leaves.
        yield return new WaitForSeconds(0.2f);
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25f, "islocal", true));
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
            hint.SetActive(false);
            Invoke("ChangeImages", 0.21f);
            GetComponent<Collider2D>().enabled = false;
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
