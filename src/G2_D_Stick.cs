/*
 * Handles the stick tool used on tissue, in two phases chosen by tissueRemoved. The stick's own
 * collider is enabled only between BeginDrag and EndDrag, so it reaches targets only while held.
 * Dropping it on one of four tissue colliders locks it, parents it to that collider and tweens it
 * to a fixed local spot. It also shows stick_inpos tagged MoveToolTag, which lets
 * G2_D_StickAnimation run the pull for that side. That class later calls StickBack, which returns
 * the stick to the tray and, through ChangeImages, undoes the changes the snap made.
 */
using UnityEngine;
using UnityEngine.UI;

public class G2_D_Stick : MonoBehaviour {

    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;
    GameObject cap;

    public Vector3 returnPosition;
    ToolsManager_2 _toolsmanager;

    public GameObject stick_inpos;

    public GameObject hint_1;
    public GameObject hint_top,hint_bottom;

    /// <summary>
    /// Set by G2_D_StickAnimation once both tissues are removed. From then on BeginDrag shows the
    /// top and bottom hints instead of hint_1.
    /// </summary>
    public bool tissueRemoved;

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();

        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();

        // Starts disabled so the stick sitting in the tray cannot trigger a tissue collider.
        GetComponent<Collider2D>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if( collider.name == "tissueColl_top")
        {
            // All four branches follow the same steps. They lock the stick and disable the target
            // so it fires once. They disable the stick's own collider so a second target cannot
            // fire during the snap. Then they reparent the stick and tween it to a local offset
            // for that side.
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-40f,170f,0f), "time", 0.2f, "islocal", true));

            stick_inpos.SetActive(true);
            moving_tool.GetComponent<Image>().enabled = false;

            stick_inpos.tag = "MoveToolTag";
            hint_1.SetActive(false);

            SoundController._SC.PlayCollisionSound();
        }
        else if( collider.name == "tissueColl_bottom")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(25f,170f,0f), "time", 0.2f, "islocal", true));
            // The bottom target mirrors the stick horizontally; ChangeImages resets localScale to
            // one.
            gameObject.transform.localScale = new Vector3(-1f,1f,1f);


            stick_inpos.SetActive(true);
            moving_tool.GetComponent<Image>().enabled = false;

            stick_inpos.tag = "MoveToolTag";
            hint_1.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
        else if( collider.name == "tissueBack_top")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(45f,170f,0f), "time", 0.2f, "islocal", true));
            gameObject.transform.localScale = new Vector3(-1f,1f,1f);

            stick_inpos.SetActive(true);
            moving_tool.GetComponent<Image>().enabled = false;

            stick_inpos.tag = "MoveToolTag";
            // For the put-back targets the first child of the collider is hidden as well; the
            // removal targets have no such step.
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            hint_top.SetActive(false);
            hint_bottom.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
        else if( collider.name == "tissueBack_bottom")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-60f,170f,0f), "time", 0.2f, "islocal", true));

            stick_inpos.SetActive(true);
            moving_tool.GetComponent<Image>().enabled = false;

            stick_inpos.tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            hint_top.SetActive(false);
            hint_bottom.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
    }


    /// <summary>
    /// Called from G2_D_StickAnimation 0.5 s after a pull. Reparenting to the tray comes first
    /// because returnPosition is a local position under bottom_tray.
    /// </summary>
    public void StickBack()
    {
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        Invoke("ChangeImages", 0.25f);
    }

    public void BeginDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);

            if(!tissueRemoved)
            {
                hint_1.SetActive(true);
            }
            else
            {
                hint_bottom.SetActive(true);
                hint_top.SetActive(true);
            }

            GetComponent<Collider2D>().enabled = true;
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
            Invoke("ChangeImages", 0.21f);
            hint_1.SetActive(false);
            hint_top.SetActive(false);
            hint_bottom.SetActive(false);

            GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Shared reset for both the plain release and StickBack. It also restores the pieces that only
    /// a snap changes: stick_inpos, the moving image, the mirror scale and the box collider. The
    /// tag is not touched here.
    /// </summary>
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);

        stick_inpos.SetActive(false);
        moving_tool.GetComponent<Image>().enabled = true;
        gameObject.transform.localScale = Vector3.one;
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }
}
