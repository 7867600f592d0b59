/*
 * When the tool enters the collider named BandageCollider, it attaches to that collider, slides
 * into place and then moves down while the bandage scales to full height. MoveTool.ToolBack and
 * the finish particles follow. The collider is disabled on contact, so the sequence starts only
 * once.
 */
using System.Collections;
using UnityEngine;

public class Stomach_Bandage : MonoBehaviour
{
    MoveTool _moveTool;
    public GameObject bandage;

    ToolsManager _toolsManager;

    void Start()
    {
        _moveTool = gameObject.GetComponent<MoveTool>();

        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.name == "BandageCollider")
        {
            collider.enabled = false;

            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;

            // The local target is relative to the collider, because the tool was reparented just
            // above.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(.15f, -.64f, 0), "time", .25f, "islocal", true));

            StartCoroutine(BandageAnimation());

            collider.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

        }

    }

    IEnumerator BandageAnimation()
    {
        yield return new WaitForSeconds(.5f);

        SoundController._SC.PlayBandageSound();
        SoundController._SC.PlayBandageSound();

        // Both tweens run for 1 s in step, so the bandage's y scale reaches 1 as the tool reaches
        // y -2.22. ToolBack gets 1.2 through the string-named StartCoroutine overload.
        iTween.MoveTo(gameObject, iTween.Hash("y", -2.22f, "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(bandage, iTween.Hash("y", 1, "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

        _moveTool.StartCoroutine("ToolBack", 1.2f);

        yield return new WaitForSeconds(1.1f);
        _toolsManager.PlayFinishParticles(bandage.transform.parent.gameObject, new Vector3(0, -.8f, 0));

    }
}
