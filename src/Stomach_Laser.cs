/*
 * Kills insects while the laser is held over them. The first stay frame on a tagged collider
 * starts two repeating timers: one flashes the beam, and one lowers the insect's alpha by 0.1
 * every 0.2 s. When the alpha reaches zero, the insect's collider is disabled and the kill is
 * counted. Leaving early cancels the timers and stops the sound. Reaching total_collisions untags
 * the tool and starts MoveTool.ToolBack.
 */
using System.Collections;
using UnityEngine;

public class Stomach_Laser : MonoBehaviour
{
    public SpriteRenderer beam;

    bool isCollided;

    /// <summary>
    /// These describe the insect under the beam and are refreshed from its renderer on enter and on
    /// every stay frame.
    /// </summary>
    SpriteRenderer current_insect;
    Color insect_color;

    int total_killed;
    GameObject moving_tool;

    MoveTool _moveTool;

    public int total_collisions;

    ToolsManager _toolsManager;
    void Start()
    {
        moving_tool = gameObject.transform.GetChild(0).gameObject;

        _moveTool = gameObject.GetComponent<MoveTool>();

        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.tag == "LaserColliderTag")
        {
            current_insect = collider.transform.GetChild(0).GetComponent<SpriteRenderer>();
            insect_color = current_insect.color;


        }

    }

    void OnTriggerStay2D(Collider2D collider)
    {


        if (collider.tag == "LaserColliderTag")
        {
            current_insect = collider.transform.GetChild(0).GetComponent<SpriteRenderer>();
            // The values are read again each frame, so the check below sees the alpha that
            // InsectAnimation wrote.
            insect_color = current_insect.color;

            if (!isCollided)
            {

                InvokeRepeating("StartBeamAnimation", .1f, .2f);
                isCollided = true;
                InvokeRepeating("StartInsectAnimation", .1f, .2f);

                SoundController._SC.PlayLaserSound();
            }
            else
            {




                // Starting from alpha 1, ten steps of 0.1 reach zero or below, which takes roughly
                // 2 s of contact.
                if (insect_color.a <= 0)
                {
                    total_killed++;
                    isCollided = false;

                    // Untagged, so the exit callback that disabling raises does not turn the dead
                    // insect's collider back on.
                    collider.tag = "Untagged";
                    collider.enabled = false;

                    // CancelInvoke with no name cancels both repeating timers. StopAllCoroutines
                    // drops any pending beam or fade steps on this component.
                    CancelInvoke();
                    StopAllCoroutines();




                    collider.enabled = false;
                    // Also hides the collider's second child, so the collider needs at least two
                    // children.
                    collider.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    SoundController._SC.StopLaserSound();

                    _toolsManager.PlayFinishParticles(collider.gameObject, new Vector3());

                    if (total_killed == total_collisions)
                    {

                        gameObject.tag = "Untagged";

                        // Started on MoveTool, so StopAllCoroutines on this component does not
                        // affect it.
                        _moveTool.StartCoroutine("ToolBack", .1f);
                    }
                }
            }










        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {

        if (collider.tag == "LaserColliderTag")
        {
            isCollided = false;

            // Turns the collider back on, so the insect can be targeted again when the laser
            // returns.
            collider.enabled = true;

            CancelInvoke();
            StopAllCoroutines();

            SoundController._SC.StopLaserSound();

        }
    }

    void StartInsectAnimation()
    {
        StartCoroutine(InsectAnimation());
    }

    IEnumerator InsectAnimation()
    {

        yield return new WaitForSeconds(.1f);


        // Changes the cached colour and writes it back to the renderer, where the stay handler
        // reads it next frame.
        insect_color.a -= .1f;


        current_insect.color = insect_color;

    }

    void StartBeamAnimation()
    {
        StartCoroutine(BeamAnimation());
    }

    IEnumerator BeamAnimation()
    {
        yield return new WaitForSeconds(.1f);

        beam.enabled = true;

        yield return new WaitForSeconds(.1f);

        // Each flash lasts 0.1 s within every 0.2 s repeat.
        beam.enabled = false;
    }

}
