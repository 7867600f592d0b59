/*
 * Runs the stick tool, which is dragged onto the object named StickCollider. There it locks in
 * place, hides its moving image and shows stick_inpos tagged MoveToolTag. JhilriDrag acts on
 * stick_inpos's tag and isTissueRemoved. The first accepted call slides the stick and tissue to
 * the left, untags stick_inpos and sends the tray back. A later call, once stick_inpos carries a
 * tag other than "Untagged" again, stops its scale tween, puts the tissue back, moves the stick
 * off to x 500 and starts the forceps' StrecherBack coroutine. BeginDrag, Drag and EndDrag follow
 * the same tag and canMove scheme as the other tools.
 */
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Stick : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool, cap;
    public Vector3 returnPosition;
    ToolsManager_knee _toolsmanager;
    GameObject stick_inpos;
    public GameObject tissue;
    /// <summary>
    /// Chooses which JhilriDrag branch can run. It is false before the first slide and true after
    /// it.
    /// </summary>
    bool isTissueRemoved;
    G1_D_ForcepCollision _forceps;
    public GameObject hint;
    bool canMove;
    Vector2 LastPosition;
    // Start is called before the first frame update
    void Start()
    {
        tray_img = this.gameObject.GetComponent<Image>();
        moving_tool = this.gameObject.transform.GetChild(0).gameObject;
        bottom_tray = this.gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_knee>();

        // stick_inpos is child 0 of the moving tool and stands for the stick once it is placed.
        stick_inpos = moving_tool.transform.GetChild(0).gameObject;
        GetComponent<Collider2D>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.name == "StickCollider")
        {
            this.gameObject.tag = "Untagged";
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            // Parks the stick at local (-30, 130) relative to the collider it just hit.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-30f, 130f, 0f), "time", 0.2f, "islocal", true));
            moving_tool.GetComponent<Image>().enabled = false;
            stick_inpos.SetActive(true);
            // Tagging stick_inpos is what lets JhilriDrag respond from now on.
            stick_inpos.tag = "MoveToolTag";
            // Hides the image on the target's child 0 once the stick is placed.
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            hint.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
    }

    public void JhilriDrag()
    {
        // The first branch untags stick_inpos, so the second branch cannot run in the same call.
        if ((stick_inpos.tag != "Untagged")&&(!isTissueRemoved))
        {
            isTissueRemoved = true;
            // Stick and tissue move together to the left (-165 and -130), which pulls the tissue
            // aside.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-165f, 130f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(tissue, iTween.Hash("position", new Vector3(-130f, 0f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            stick_inpos.tag = "Untagged";
            _toolsmanager.TrayBack();
            SoundController._SC.PlayJhilriSound();
        }

        if ((stick_inpos.tag != "Untagged") && (isTissueRemoved))
        {
            // Turning off the TweenScale and setting the scale to one stops any pulsing the tween
            // applied.
            stick_inpos.GetComponent<TweenScale>().enabled = false;
            stick_inpos.transform.localScale = Vector3.one;
            isTissueRemoved = true;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-30f, 130f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(tissue, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            stick_inpos.tag = "Untagged";
            // The 0.5 s delay lets the 0.2 s move back to (-30, 130) finish before the stick
            // slides off to local x 500.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", 500, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "delay",.5f));
            // The forceps component is looked up only here, so one must exist in the scene when
            // this branch runs.
            _forceps = FindObjectOfType<G1_D_ForcepCollision>();
            _forceps.StartCoroutine("StrecherBack");
            SoundController._SC.PlayJhilriSound();
        }
    }

    public void BeginDrag()
    {
        if (this.gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint.SetActive(true);
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
        }
    }
    public void Drag()
    {
        if ((this.gameObject.tag != "Untagged")&&(canMove))
        {
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));

        }
    }
    public void EndDrag()
    {
        if (this.gameObject.tag != "Untagged")
        {
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            // The 0.21 s delay lets the 0.25 s return tween nearly finish before the tray image
            // comes back.
            Invoke("ChangeImages", .21f);
            hint.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
        }
    }
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
