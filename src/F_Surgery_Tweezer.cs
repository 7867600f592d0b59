/*
 * Handles a tweezer that attaches itself to the object named "TweezerCollider" on contact and then
 * plays a timed removal sequence. The coroutine moves the damaged tissue under the tool so it
 * travels with it. It also hides the laser cut and shows the tissue underneath, then carries the
 * tissue downward. Finally it hides the tissue, returns the tool to the tray origin and tells the
 * manager to move the tools out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class F_Surgery_Tweezer : MonoBehaviour
{
    GameObject bottom_tray;
    GameObject tweezer_inposition;
    GameObject moving_tool;

    FE_FSurgery_Manager _Manager;

    public GameObject laser_cut;
    public GameObject damaged_tissue;
    public GameObject tissue_underneath;

    // Use this for initialization
    void Start()
    {
        bottom_tray = transform.parent.gameObject;
        moving_tool = transform.GetChild(0).gameObject;
        _Manager = FindObjectOfType<FE_FSurgery_Manager>();
        // The in-position image is the first child of the moving tool; TweezerAnimation swaps it
        // in for the moving tool's own image.
        tweezer_inposition = moving_tool.transform.GetChild(0).gameObject;
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "TweezerCollider")
        {
            print("TweezerCollision");
            collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.tag = "Untagged";
            this.gameObject.transform.SetParent(collider.transform);

            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-173, 10, 0), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));

            StartCoroutine(TweezerAnimation());
            collider.transform.GetChild(2).gameObject.SetActive(false);

            SoundController._SC.PlayMedicineSound();
        }
    }

    IEnumerator TweezerAnimation()
    {
        // Waits just past the 0.1 s move-in, so the tissue is picked up only once the tool sits on
        // the target.
        yield return new WaitForSeconds(0.11f);
        damaged_tissue.transform.parent = this.gameObject.transform;
        // As first sibling the tissue is drawn behind the tool's own images.
        damaged_tissue.transform.SetAsFirstSibling();
        moving_tool.GetComponent<Image>().enabled = false;
        tweezer_inposition.GetComponent<Image>().enabled = true;
        laser_cut.SetActive(false);
        damaged_tissue.SetActive(true);
        tissue_underneath.SetActive(true);
        // Back under the tray, so the later (10, -500) and (0, 0) moves are in the tray's local
        // space, and the tissue rides along.
        this.gameObject.transform.SetParent(bottom_tray.transform);
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(10, -500, 0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.5f);
        // The tissue is hidden only after the 0.4 s downward move has finished.
        damaged_tissue.SetActive(false);
        moving_tool.SetActive(false);
        GetComponent<Image>().enabled = true;

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);

        _Manager.ToolMoveOut();

    }
}
