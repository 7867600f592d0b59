/*
 * Drives a grinder that cuts at two slots. Dragging shows the tool, a hit on a slot snaps it there
 * and runs a timed cutting sequence, and the tool then returns to the tray. The GameObject tag
 * works as a lock: BeginDrag, Drag and EndDrag act only while it is not Untagged. A collision sets
 * Untagged and GrinderBack restores it. collision_no counts finished slots, and at two the tray is
 * sent back instead of unlocking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class G2_D_Grinder : MonoBehaviour
{
    private GameObject bottom_tray;
    private Image tray_img;
    private GameObject moving_tool;
    private GameObject cap;
    public Vector3 returnPosition;
    private ToolsManager_2 _toolsmanager;
    public string cutter_location;
    private Image cutter;
    /// <summary>
    /// Each slot disables its own collider when hit, so each adds one and the count ends at 2.
    /// </summary>
    private int collision_no;
    public ParticleSystem boneParticles;
    public GameObject hint_left, hint_right;
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();
        cutter = moving_tool.transform.GetChild(0).GetComponent<Image>();
        // The trigger stays off until BeginDrag, so the resting tool cannot hit a slot.
        GetComponent<Collider2D>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "grinderColl_left")
        {
            gameObject.tag = "Untagged";

            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-75, -25, 0), "time", 0.2f,"islocal",true,"easetype",iTween.EaseType.linear));
            // Every 0.5 s CutterAnimation restarts the blade frame cycle. One cycle lasts five 0.1
            // s steps, so the frames loop back to back.
            InvokeRepeating("CutterAnimation", 0.02f, 0.5f);
            StartCoroutine(GrinderAnimation());
            boneParticles.Play();
            collision_no++;
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            // EndDrag skips the untagged tool, so the hints are hidden here.
            hint_left.SetActive(false);
            hint_right.SetActive(false);
        }
        else if(collider.name == "grinderColl_right")
        {
            gameObject.tag = "Untagged";

            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-48, -30, 0), "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
            InvokeRepeating("CutterAnimation", 0.02f, 0.5f);
            StartCoroutine(GrinderAnimation());
            boneParticles.Play();
            collision_no++;
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            hint_left.SetActive(false);
            hint_right.SetActive(false);
        }
    }

    IEnumerator GrinderAnimation()
    {
        SoundController._SC.PlayLaserSound();
        yield return new WaitForSeconds(1f);
        // Moves 115 local units down from wherever the 0.2 s snap left the tool, over 0.6 s. The
        // 0.61 s wait below lets this tween end before cleanup.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 115, 0), "time", 0.6f, "islocal", true,"easetype",iTween.EaseType.linear));
        yield return new WaitForSeconds(0.61f);
        CancelInvoke("CutterAnimation");
        // CutterAnimation re-enables TweenScale on every cycle, so it is switched off only after
        // the repeats are cancelled.
        moving_tool.GetComponent<TweenScale>().enabled = false;
        boneParticles.Stop();
        SoundController._SC.StopLaserSound();
        Invoke("GrinderBack", 0.5f);

    }

    void CutterAnimation() {
        moving_tool.GetComponent<TweenScale>().enabled = true;
        StartCoroutine(CutterAnimation_E());
    }

    IEnumerator CutterAnimation_E()
    {
        // Loads the Resources sprites formed by appending 2, 3, 4, 5 and 6 to cutter_location.
        for (int a = 2; a <= 6; a++)
        {
            yield return new WaitForSeconds(0.1f);
            cutter.GetComponent<Image>().sprite = Resources.Load<Sprite>(cutter_location + a);
        }
    }

    void GrinderBack() {
        // Setting parent keeps the world position, so the tween below carries the tool from the
        // slot back to returnPosition in tray space.
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25f,"islocal",true));
        // 0.25 s matches the return tween, so the tray image reappears only once the tool has
        // arrived.
        Invoke("ChangeImages", 0.25f);

        // After the first slot the tag is restored so the grinder can be dragged to the second.
        // After the second it stays locked and the tray leaves.
        if (collision_no != 2)
        {
            gameObject.tag = "MoveToolTag";
        }
        else {
            _toolsmanager.Invoke("TrayBack",0.3f);
        }

    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint_left.SetActive(true);
            hint_right.SetActive(true);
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
            // 0.21 s is just under the 0.25 s return tween.
            Invoke("ChangeImages", 0.21f);
            hint_left.SetActive(false);
            hint_right.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
