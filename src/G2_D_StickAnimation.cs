/*
 * Drives the pull that follows the stick being snapped to a tissue collider. StickDrag picks one
 * of four branches from the name of stick_parent's current parent. Each branch moves the stick and
 * the matching tissue, sets that side's flag, and schedules a check plus G2_D_Stick.StickBack 0.5
 * s later. CheckTissueRemove and CheckTissueBack finish the phase once both sides' flags are set;
 * otherwise they re-enable stick_parent for the next side. Removing both tissues switches
 * G2_D_Stick to its second phase and enables the put-back colliders. Putting both back ends with a
 * switch to the character scene and TrayBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class G2_D_StickAnimation : MonoBehaviour {

    public GameObject tissue_upper, tissue_lower;
    public GameObject stick_parent;

    /// <summary>
    /// Each flag is only ever set to true here, so a phase completes once both sides have been
    /// done, in either order.
    /// </summary>
    bool isTopRemoved, isBottomRemoved, isBottomBack, isTopBack;

    G2_D_Stick _stickScript;
    ToolsManager_2 _toolsManager;

    public GameObject tissueBackColls;

    G2_D_ForcepCollision _forcep;

    public GameObject hint;

    RibSugery_Manager _surgeryManager;
    GameObject coll;

    void Start()
    {
        _stickScript = FindObjectOfType<G2_D_Stick>();
        _toolsManager = FindObjectOfType<ToolsManager_2>();
        _forcep = FindObjectOfType<G2_D_ForcepCollision>();
        _surgeryManager = FindObjectOfType<RibSugery_Manager>();
    }

    public void StickDrag()
    {
        // The Untagged tag is the lock: each branch sets it so a repeated drag call cannot start a
        // second pull.
        if(gameObject.tag != "Untagged")
        {
            coll = stick_parent.transform.parent.gameObject;
            print(coll.name);
    
            if( coll.name == "tissueColl_top")
            {
                gameObject.tag = "Untagged";
                isTopRemoved = true;

                iTween.MoveTo(stick_parent, iTween.Hash("position", new Vector3(-220f,170f,0f), "time", 0.3f, "islocal", true));
                // Only x is tweened. The y is read from the tissue's current local position, so
                // the tissue keeps its height.
                iTween.MoveTo(tissue_upper, iTween.Hash("position", new Vector3(-265f, tissue_upper.transform.localPosition.y,0f), "time", 0.3f, "islocal", true));

                Invoke("CheckTissueRemove", 0.5f);
                _stickScript.Invoke("StickBack",0.5f);

                SoundController._SC.PlayJhilriSound();
            }
            else if( coll.name == "tissueColl_bottom")
            {
                gameObject.tag = "Untagged";
                isBottomRemoved = true;

                iTween.MoveTo(stick_parent, iTween.Hash("position", new Vector3(225f,170f,0f), "time", 0.5f, "islocal", true));
                iTween.MoveTo(tissue_lower, iTween.Hash("position", new Vector3(325f, tissue_lower.transform.localPosition.y,0f), "time", 0.5f, "islocal", true));

                Invoke("CheckTissueRemove", 0.5f);
                _stickScript.Invoke("StickBack",0.5f);


                SoundController._SC.PlayJhilriSound();
            }
            else if( coll.name == "tissueBack_bottom")
            {
                gameObject.tag = "Untagged";
                isBottomBack = true;

                iTween.MoveTo(stick_parent, iTween.Hash("position", new Vector3(-270f,170f,0f), "time", 0.5f, "islocal", true));
                iTween.MoveTo(tissue_lower, iTween.Hash("position", new Vector3(98f, tissue_lower.transform.localPosition.y,0f), "time", 0.5f, "islocal", true));

                Invoke("CheckTissueBack", 0.5f);
                _stickScript.Invoke("StickBack",0.5f);

                SoundController._SC.PlayJhilriSound();
            }
            else if( coll.name == "tissueBack_top")
            {
                gameObject.tag = "Untagged";
                isTopBack = true;

                iTween.MoveTo(stick_parent, iTween.Hash("position", new Vector3(270f,170f,0f), "time", 0.5f, "islocal", true));
                iTween.MoveTo(tissue_upper, iTween.Hash("position", new Vector3(-33f, tissue_upper.transform.localPosition.y,0f), "time", 0.5f, "islocal", true));

                Invoke("CheckTissueBack", 0.5f);
                _stickScript.Invoke("StickBack",0.5f);

                    SoundController._SC.PlayJhilriSound();
            }
        }
    }
    public void CheckTissueRemove()
    {
        if(isTopRemoved && isBottomRemoved)
        {
            _toolsManager.Invoke("TrayBack", 0.8f);
            tissueBackColls.SetActive(true);

            hint.GetComponent<Image>().enabled = false;
            _stickScript.tissueRemoved = true;
        }
        else
        {
            // One side is still left, so the stick is made draggable again. This path runs after
            // the first side of each phase.
            stick_parent.tag = "MoveToolTag";
            stick_parent.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    public void CheckTissueBack()
    {
        // Besides the scene switch, two things start here: the forcep's coroutine named
        // StrecherBack and TrayBack 0.8 s later.
        if(isTopBack && isBottomBack)
        {
            _surgeryManager.SwitchToCharScene();
            _toolsManager.Invoke("TrayBack", 0.8f);
            _forcep.StartCoroutine("StrecherBack");
        }

        else
        {
            stick_parent.tag = "MoveToolTag";
            stick_parent.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
