/*
 * Runs the tweezer tool, which lifts the knee cap off its collider and carries it onto the hand
 * tray. Dropping it on the object named TweezerCollider untags it, swaps in the closed-tweezer
 * image and pins it to the collider. It also reparents the knee cap under the closed tweezer so
 * the cap travels with it, and starts the hand tray's TweenPosition. After 0.8 s the tweezer moves
 * onto the hand tray, a metal sound plays, the hand tray tween plays in reverse and the tool tray
 * is sent back. Drag handling uses the same tag and canMove scheme as the other tools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G1_D_Tweezer : MonoBehaviour
{
    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool, cap;
    public Vector3 returnPosition;
    ToolsManager_knee _toolsmanager;
    /// <summary>
    /// The closed tweezer is child 0 of the moving tool and is shown once the grab happens.
    /// </summary>
    GameObject tweezer_closed;
    public GameObject knee_cap;
    public GameObject hand_tray;
    public GameObject hint;
    bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        tray_img = this.gameObject.GetComponent<Image>();
        moving_tool = this.gameObject.transform.GetChild(0).gameObject;
        bottom_tray = this.gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_knee>();

        tweezer_closed = moving_tool.transform.GetChild(0).gameObject;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.name == "TweezerCollider")
        {
            this.gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            moving_tool.GetComponent<Image>().enabled = false;
            tweezer_closed.SetActive(true);
            this.gameObject.transform.parent = collider.transform;
            // Snaps the tweezer to anchored (-9, -70) on the collider, then the delayed tween
            // below drops it to (-9, -83).
            this.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-9f, -70f, 0f);
            // Making the knee cap a child of the closed tweezer means every later tweezer move
            // carries the cap too.
            knee_cap.transform.parent = tweezer_closed.transform;
            // Only z is reset, which keeps the cap's x and y in its new parent's space.
            knee_cap.transform.localPosition = new Vector3(knee_cap.transform.localPosition.x, knee_cap.transform.localPosition.y, 0f);
            // Starts the hand tray sliding in so it is in place when the tweezer moves onto it.
            hand_tray.GetComponent<TweenPosition>().enabled = true;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-9f, -83f, 0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", 0.2f));
            StartCoroutine(TweezerAnimation());
            hint.SetActive(false);
            SoundController._SC.PlayBoneCollision();
        }
    }
    IEnumerator TweezerAnimation()
    {
        // Waits past the 0.2 s delay plus 0.1 s drop before moving to the hand tray.
        yield return new WaitForSeconds(0.8f);
        // After this reparent, the local target (-90, 65) and z rotation of 315 are relative to
        // the hand tray.
        this.gameObject.transform.parent = hand_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-90f, 65f, 0f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 315, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.2f);
        SoundController._SC.PlayMetalSound();
        yield return new WaitForSeconds(0.2f);
        // Plays the hand tray tween backward, sliding the tray with the tweezer and knee cap out
        // again.
        hand_tray.GetComponent<TweenPosition>().PlayReverse();
        _toolsmanager.TrayBack();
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
        if (this.gameObject.tag != "Untagged")
        {
            canMove = false;
            GetComponent<Collider2D>().enabled = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", .21f);
            hint.SetActive(false);
        }
    }
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
