/*
 * Counts presses on the attached spray: each press shows the pressed look, plays particles and
 * sound, and locks further presses. After three presses it shows finish particles, puts the spray
 * back on its tray and starts the tool return and scene switch.
 */
using UnityEngine;

public class Asthma_SprayPress : MonoBehaviour
{
    GameObject pressed_spray;
    public ParticleSystem SprayParticle;
    int clicks;
    MoveTool _moveTool;
    GameObject tray_spray;
    SwitchScene _switchScene;
    ToolsManager _toolsManager;

    void Start()
    {
        tray_spray = gameObject.transform.parent.gameObject;
        pressed_spray = gameObject.transform.GetChild(0).gameObject;
        _moveTool = FindObjectOfType<MoveTool>();
        _switchScene = FindObjectOfType<SwitchScene>();
        _toolsManager = FindObjectOfType<ToolsManager>();
    }


    void OnMouseDown()
    {
        // The object's tag is the press lock: Untagged blocks presses until EnableSprayAgain
        // restores MoveToolTag 0.5 s later.
        if (GetComponent<SpriteRenderer>().tag != "Untagged")
        {
            // In the scene named Asthma, the pressed look is a separate child that is swapped in;
            // elsewhere the child slides to local y 0.85 and OnMouseUp slides it back to 0.97.
            if (Application.loadedLevelName == "Asthma")
            {
                pressed_spray.SetActive(true);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                iTween.MoveTo(pressed_spray, iTween.Hash("y", 0.85f, "time", 0.2f, "islocal", true));
            }
            SprayParticle.Play();
            GetComponent<SpriteRenderer>().tag = "Untagged";
            clicks++;
            SoundController._SC.PlaySpraySound();

            // Example: presses one and two are re-enabled after 0.5 s, while press three leaves
            // the tag Untagged, so a fourth press is never counted.
            if (clicks >= 3)
            {
                _toolsManager.PlayFinishParticles(GameObject.Find("SprayCollider"), new Vector3(0, -0.15f, 0));
                Invoke("SprayBack", 1f);
            }
            else
            {
                Invoke("EnableSprayAgain", 0.5f);
            }
        }
    }


    void SprayBack()
    {
        gameObject.transform.parent = tray_spray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.01f, 0.06f, 0), "time", 0.25f, "islocal", true));
        
        _moveTool.StartCoroutine("ToolBack", 0.2f);
        _switchScene.StartCoroutine("SwitchToCharScene", 0.5f);
    }


    void OnMouseUp()
    {
        if (Application.loadedLevelName == "Asthma")
        {
            pressed_spray.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            iTween.MoveTo(pressed_spray, iTween.Hash("y", 0.97f, "time", 0.2f, "islocal", true));
        }
    }
    void EnableSprayAgain()
    {
        GetComponent<SpriteRenderer>().tag = "MoveToolTag";
    }
}
