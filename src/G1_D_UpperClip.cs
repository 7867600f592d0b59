/*
 * Runs the upper clip tool, which is dragged onto the object named UpperBone. On contact it untags
 * itself, attaches to the bone at anchored (0, -142), disables the bone's collider, sends the tool
 * tray back and plays finish particles offset (0, -200, -100) from the bone. Unlike the other
 * tools, EndDrag here also requires canMove, so a release only counts after an accepted BeginDrag.
 */
using UnityEngine;
using UnityEngine.UI;

public class G1_D_UpperClip : MonoBehaviour
{
    GameObject bottom_tray;
    GameObject moving_tool;
    Image tray_img;
    public Vector3 returnPosition;
    ToolsManager_knee _toolsmanager;
    public GameObject hint;
    /// <summary>
    /// True only between an accepted BeginDrag and the following EndDrag.
    /// </summary>
    bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        tray_img = this.gameObject.GetComponent<Image>();
        moving_tool = this.gameObject.transform.GetChild(0).gameObject;
        bottom_tray = this.gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_knee>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.name == "UpperBone")
        {
            // Clearing the tag stops all drag handlers, so the clip stays on the bone.
            this.gameObject.tag = "Untagged";
            this.gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, -142f, 0f);
            _toolsmanager.TrayBack();
            hint.SetActive(false);
            SoundController._SC.PlayBoneCollision();
            _toolsmanager.PlayFinishParticles(collider.gameObject, new Vector3(0f, -200f, -100f));
        }
    }
    
    public void BeginDrag()
    {
        if ((this.gameObject.tag != "Untagged") && (!canMove))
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
        if ((this.gameObject.tag != "Untagged") && (canMove))
        {
            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    public void EndDrag()
    {
        if ((this.gameObject.tag != "Untagged") && (canMove))
        {
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            // Delayed by 0.25 s to match the return tween.
            Invoke("ChangeImages", .25f);
            hint.SetActive(false);

        }
    }
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
