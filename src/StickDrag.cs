/*
 * Clicking a tagged stick slides the tissue two levels above it off to one side, then TissueBack
 * returns the stick's moving tool to the tray. OnMouseDown clears the tag first, so further clicks
 * are ignored until TissueBack tags the object again. RemoveTissue picks the side from the
 * grandparent's name and sets that side's flag. When both flags are set on this instance,
 * TissueBack calls ToolsManager.ToolOut instead of arming the stick again.
 */
using System.Collections;
using UnityEngine;

public class StickDrag : MonoBehaviour
{
    public GameObject tray_stick;
    public GameObject moving_tool;

    bool isLeftRemoved;
    bool isRightRemoved;

    ToolsManager _toolsManager;

    void Start()
    {
        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnMouseDown()
    {
       
            if (gameObject.tag != "Untagged")
            {
                print("hello");
                gameObject.tag = "Untagged";


                RemoveTissue();

            }
       


    }

    void RemoveTissue()
    {

        // Needs a parent and a grandparent. If the grandparent has neither tissue name, nothing
        // moves, and because the tag is already cleared the stick stays inert.
        var parent_tissue = gameObject.transform.parent.parent.gameObject;

        if (parent_tissue.name == "tissue_left")
        {
            isLeftRemoved = true;

            iTween.MoveTo(parent_tissue, iTween.Hash("position", new Vector3(-5, 0, 0), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
            StartCoroutine(TissueBack());

            

        }
        else if (parent_tissue.name == "tissue_right")
        {
            isRightRemoved = true;

            iTween.MoveTo(parent_tissue, iTween.Hash("position", new Vector3(6, 0, 0), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
            StartCoroutine(TissueBack());
            
        }
    }

    IEnumerator TissueBack()
    {
        SoundController._SC.PlayJhilriSound();
        // The 0.8 s wait outlasts the 0.5 s tissue slide, so the tool is recalled only after the
        // tissue has left.
        yield return new WaitForSeconds(.8f);

        // Reparenting first makes the local target (0,1,0) relative to tray_stick. The 0.26 s wait
        // covers the 0.25 s move before the tool is hidden.
        moving_tool.transform.parent = tray_stick.transform;
        iTween.MoveTo(moving_tool, iTween.Hash("position", new Vector3(0, 1, 0), "time", .25f, "islocal", true));

        yield return new WaitForSeconds(.26f);

        moving_tool.gameObject.SetActive(false);


        moving_tool.GetComponent<SpriteRenderer>().enabled = true;
        tray_stick.GetComponent<SpriteRenderer>().enabled = true;

        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = true;

        // Both sides must be removed through this same component for the step to end. Otherwise
        // the stick and the tray stick are tagged again and the tray stick's collider is turned
        // back on for the other side.
        if (isLeftRemoved && isRightRemoved)
        {
            _toolsManager.ToolOut();
        }
        else
        {
            gameObject.tag = "MoveToolTag";
            tray_stick.GetComponent<BoxCollider2D>().enabled = true;
            tray_stick.tag = "MoveToolTag";
        }
        

    }
}
