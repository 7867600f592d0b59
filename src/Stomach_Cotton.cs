/*
 * Turns a tray item into a draggable tool. A press hides the tray sprite and shows an enlarged
 * child tool, dragging moves the tool under the mouse, and releasing tweens it back and restores
 * the tray sprite shortly before the tween ends. Every handler is skipped while this object is
 * untagged, so clearing the tag ends the step.
 */
using UnityEngine;

public class Stomach_Cotton : MonoBehaviour
{

    public Vector3 returnPosition;

    GameObject bottom_tray;
    GameObject moving_tool;

    SpriteRenderer tray_img;

    public GameObject[] hints;

    Vector3 scale;

    bool canMove;

    void Start()
    {
        bottom_tray = gameObject.transform.parent.gameObject;
        tray_img = gameObject.GetComponent<SpriteRenderer>();

        // Needs a first child. Its starting local scale is kept so that ChangeImages can undo the
        // enlargement.
        moving_tool = gameObject.transform.GetChild(0).gameObject;

        scale = moving_tool.transform.localScale;
    }


    void OnMouseDown()
    {
        if (gameObject.tag != "Untagged")
        {

            gameObject.transform.localScale = Vector3.one;

            // A pick within the return delay cancels the pending swap, which would undo this one.
            CancelInvoke("ChangeImages");
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            moving_tool.transform.localScale = new Vector3(scale.x + MyConstants.RESIZE_DIFF, scale.y + MyConstants.RESIZE_DIFF);
            // Moving the tool under the tray detaches it from this object's transform, so it no
            // longer follows this object's position or scale while dragged.
            moving_tool.transform.parent = bottom_tray.transform; ;

            canMove = true;

            for (int i = 0; i < hints.Length; i++)
            {

                hints[i].SetActive(true);
            }

            iTween.RotateTo(moving_tool, iTween.Hash("z", -45, "time", .25f, "islocal", true, "delay", 0.1f));
        }
    }

    void OnMouseDrag()
    {

        if (gameObject.tag != "Untagged")
        {
            if (canMove)
            {
                // The z of 10 is the distance from the camera used to turn the screen point into a
                // world point.
                moving_tool.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));

            }
        }
    }

    private void OnMouseUp()
    {
        if (gameObject.tag != "Untagged")
        {

            iTween.MoveTo(moving_tool, iTween.Hash("position", returnPosition, "time", .25, "islocal", true));
            // The tool is a child again before the tween updates, so returnPosition is read in
            // this object's local space.
            moving_tool.transform.parent = gameObject.transform;

            // 0.23 s lands just before the 0.25 s return tween finishes, so the tray sprite
            // reappears as the tool arrives.
            Invoke("ChangeImages", .23f);
            iTween.RotateTo(moving_tool, iTween.Hash("z", 0, "time", .25f, "islocal", true));

            for (int i = 0; i < hints.Length; i++)
            {

                hints[i].SetActive(false);
            }
        }

    }

    void ChangeImages()
    {
        tray_img.enabled = true;

        moving_tool.transform.localScale = scale;

    }
}
