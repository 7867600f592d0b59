/*
 * A tray stick that the player presses, drags onto one of two tissues and releases. Pressing hides
 * the tray sprite, shows the moving tool and hints, and switches which collider is active.
 * Touching tissue_right or tissue_left attaches the moving tool to that tissue in a side-specific
 * pose, shows stick_inpos, tags stick_inpos for the next step and snaps this object home.
 * Releasing without a hit tweens the stick back, and ChangeImages restores the tray sprite after
 * 0.23 s.
 */
using UnityEngine;

public class Stomach_Stick : MonoBehaviour
{
    public Vector3 returnPosition;
    GameObject bottom_tray;

    public SpriteRenderer moving_tool;
    public SpriteRenderer stick_inpos;
    public SpriteRenderer tray_img;

    GameObject curr_colldier;

    bool isLeftRemoved;
    bool isRightRemoved;

    ToolsManager _toolsManager;

    public GameObject[] hints;

    bool canMove;

    void Start()
    {
        bottom_tray = gameObject.transform.parent.gameObject;

        _toolsManager = FindObjectOfType<ToolsManager>();

        tray_img = gameObject.GetComponent<SpriteRenderer>();

        // stick_inpos starts without an active collider. A press turns its collider on and a
        // release turns it off again.
        stick_inpos.GetComponent<Collider2D>().enabled = false;

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // The two branches mirror each other. Right uses local x -0.75 and a flipped x scale, left
        // uses x 0.6 and normal scale, and both use y 1.5.
        if (collider.name == "tissue_right")
        {
            print(collider.name);

            // Disabling the tissue collider stops a second attach to this tissue. Untagging this
            // object makes the mouse handlers return early.
            collider.enabled = false;
            gameObject.tag = "Untagged";


            moving_tool.transform.parent = collider.transform;
            moving_tool.enabled = false;
            stick_inpos.enabled = true;

            curr_colldier = collider.gameObject;

            // A scale of -1 on x mirrors the sprite to face the right tissue.
            moving_tool.transform.localScale = new Vector3(-1, 1, 1);

            iTween.MoveTo(moving_tool.gameObject, iTween.Hash("position", new Vector3(-.75f, 1.5f, 0), "time", .5f, "islocal", true));

            // Tagging stick_inpos lets handlers that skip untagged objects act on it next.
            stick_inpos.tag = "MoveToolTag";

            // The stick is placed instantly rather than tweened, because the mouse handlers no
            // longer run to bring it back.
            gameObject.transform.localPosition = returnPosition;

            collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            // OnMouseUp skips the untagged tool, so the hints are hidden here.
            for (int i = 0; i < hints.Length; i++)
            {
                hints[i].SetActive(false);
            }
            SoundController._SC.PlayCollisionSound();
        }
        else if (collider.name == "tissue_left")
        {
            print(collider.name);
            collider.enabled = false;
            gameObject.tag = "Untagged";

            moving_tool.transform.parent = collider.transform;
            moving_tool.enabled = false;
            stick_inpos.enabled = true;

            iTween.MoveTo(moving_tool.gameObject, iTween.Hash("position", new Vector3(.6f, 1.5f, 0), "time", .5f, "islocal", true));
            curr_colldier = collider.gameObject;

            moving_tool.transform.localScale = new Vector3(1, 1, 1);
            stick_inpos.tag = "MoveToolTag";

            gameObject.transform.localPosition = returnPosition;

            collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            for (int i = 0; i < hints.Length; i++)
            {
                hints[i].SetActive(false);
            }
            SoundController._SC.PlayCollisionSound();
        }

    }

    
    void OnMouseDown()
    {
        if (gameObject.tag != "Untagged")
        {
            Debug.Log("here");

            tray_img.enabled = false;

            moving_tool.gameObject.SetActive(true);

            for (int i = 0; i < hints.Length; i++)
            {

                hints[i].SetActive(true);
            }

            // Turns this stick's collider off and stick_inpos's collider on for the length of the
            // drag.
            GetComponent<Collider2D>().enabled = false;
            stick_inpos.GetComponent<Collider2D>().enabled = true;

            canMove = true;
        }
    }

    void OnMouseDrag()
    {

        if (gameObject.tag != "Untagged" && canMove)
        {
            // Follows the mouse at 10 units from the camera.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    private void OnMouseUp()
    {
        // canMove is set only in OnMouseDown and cleared here, so a release counts only after a
        // press on a tagged stick.
        if (gameObject.tag != "Untagged" && canMove)
        {
            canMove = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", .25, "islocal", true));

            // 0.23 s lands just before the 0.25 s return tween ends.
            Invoke("ChangeImages", .23f);


            gameObject.GetComponent<BoxCollider2D>().enabled = true;

            for (int i = 0; i < hints.Length; i++)
            {

                hints[i].SetActive(false);
            }

            GetComponent<Collider2D>().enabled = false;
            stick_inpos.GetComponent<Collider2D>().enabled = false;

        }

    }

    void ChangeImages()
    {
        tray_img.enabled = true;

        moving_tool.gameObject.SetActive(false);

        // Turning the collider back on here makes the stick pressable again once it is back in the
        // tray.
        GetComponent<Collider2D>().enabled = true;
        canMove = false;

    }

}
