/*
 * Handles a tray tool that is dragged onto two screw targets, one left and one right. BeginDrag
 * swaps the tray image for the moving tool and shows both hints, Drag follows the pointer, and
 * EndDrag tweens the tool back and restores the image 0.21 s later. A hit on either screw collider
 * counts once, snaps the tool back to returnPosition and locks it by tagging it Untagged for 0.2
 * s. The second hit asks ToolsManager_2 to run TrayBack. The tag is the shared gate: every drag
 * handler does nothing while it is Untagged.
 */
using UnityEngine;
using UnityEngine.UI;

public class G2_D_Screw : MonoBehaviour {

    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;

    public Vector3 returnPosition;
    ToolsManager_2 _toolsmanager;
    /// <summary>
    /// Counts screws reached. Each screw collider is disabled on its first hit, so the value only
    /// goes 0, 1, 2.
    /// </summary>
    int collision_no = 0;

    public GameObject hint_left;
    public GameObject hint_right;

    bool canMove;

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();

        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if( collider.name == "screwColl_left" || collider.name == "screwColl_right" )
        {
            collision_no++;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            GameObject cloud = collider.transform.GetChild(0).gameObject;
            cloud.SetActive(true);
            _toolsmanager.StartCoroutine("Pop",cloud);

            gameObject.tag = "Untagged";
            gameObject.transform.localPosition = returnPosition;
            ChangeImages();

            // Re-enables dragging after 0.2 s. Until then the drag handlers ignore input, so the
            // pointer cannot undo the snap back.
            Invoke("ChangeTag",0.2f);
            collider.transform.GetChild(2).GetComponent<Image>().enabled = false;

            SoundController._SC.PlayBoneCollision();
            _toolsmanager.PlayFinishParticles(collider.gameObject, new Vector3(0f,0f,-100f));

            if(collision_no == 2)
            {
                _toolsmanager.Invoke("TrayBack",0.2f);
                // A release before ChangeTag skips EndDrag, so the hints are hidden here.
                hint_left.SetActive(false);
                hint_right.SetActive(false);
            }
        }
    }

    void ChangeTag()
    {
        gameObject.tag = "MoveToolTag"; 
    }

    public void BeginDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            // Drag also requires this flag, and ChangeImages clears it, so after a hit or a
            // release the tool stays put until the next BeginDrag.
            canMove = true;
            hint_left.SetActive(true);
            hint_right.SetActive(true);
        }
    }

    public void Drag()
    {
        if(gameObject.tag != "Untagged" && canMove)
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
            hint_left.SetActive(false);
            hint_right.SetActive(false);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
        canMove = false;
    }
}
