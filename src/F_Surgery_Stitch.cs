/*
 * Drives a suturing tool that is dragged onto stitch targets tagged "StitchColliderTag". Each hit
 * parks the tool on that target, swaps the target's two child images and plays a short rocking
 * animation, after which the tool goes back to its tray. A counter of stitches decides what
 * happens next: below ten the tool is re-armed for another drag, and on the tenth the step
 * finishes. The finish plays the manager's particles, swaps the injured head for new skin, enables
 * the bandage target and starts the scene switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class F_Surgery_Stitch : MonoBehaviour
{
    GameObject bottom_tray;
    GameObject moving_tool;

    FE_FSurgery_Manager _Manager;
    TweenRotation tween_r;

    /// <summary>
    /// Stitches done so far; SewBack compares it with 10 to choose between re-arming and finishing.
    /// </summary>
    int sewed;

    public GameObject sew_collider;

    SwitchScene _switchScene;

    public GameObject bandageCollider;

    public GameObject head_injury;
    public GameObject new_skin;

    // Use this for initialization
    void Start()
    {
        // The parent at start is kept as the tray that SewBack reparents the tool to after each
        // stitch.
        bottom_tray = transform.parent.gameObject;
        moving_tool = transform.GetChild(0).gameObject;
        _Manager = FindObjectOfType<FE_FSurgery_Manager>();
        _switchScene = FindObjectOfType<SwitchScene>();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "StitchColliderTag")
        {
            Debug.Log("Stitch Collision");
            collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Both colliders are turned off and the tag cleared so one contact counts once and the
            // tool cannot be dragged while it animates.
            GetComponent<BoxCollider2D>().enabled = false;
            transform.parent = collider.transform;

            this.gameObject.tag = "Untagged";

            // The position is local to the target, because the tool was just reparented under it.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(125, -15, 0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            collider.transform.GetChild(1).GetComponent<Image>().enabled = true;

            sewed += 1;

            StartCoroutine(SewBack());
        }
    }

    IEnumerator SewBack()
    {

        iTween.RotateTo(this.gameObject, iTween.Hash("z", -15, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.21f);

        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.21f);

        transform.parent = bottom_tray.transform;

        // Example: after the third stitch sewed is 3, so after 0.5 s the tag and collider removed
        // in OnTriggerEnter2D are restored for the next drag.
        if (sewed != 10)
        {
            yield return new WaitForSeconds(0.5f);
            this.gameObject.tag = "MoveToolTag";
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (sewed == 10)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, 45, 0), "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.36f);
            GetComponent<Image>().enabled = true;
            moving_tool.SetActive(false);
            _Manager.PlayFinishParticles(sew_collider);

            yield return new WaitForSeconds(0.2f);
            bandageCollider.SetActive(true);
            head_injury.SetActive(false);
            new_skin.SetActive(true);

            _Manager.ToolMoveOut();
            _switchScene.StartCoroutine("SwitchToChar_E");
        }
    }
}
