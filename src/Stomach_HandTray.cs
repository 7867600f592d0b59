/*
 * Receives items from the tweezer. When one of four named tweezer colliders enters the tray, the
 * item appears on the tray, the tray slides away, and the tweezer's collider is turned back on a
 * moment later. The four branches differ only in the name they match and in which of the tray's
 * first two children they show. The tray's own collider stays off from a drop until BringTray, so
 * only one item lands per trip. The second drop starts TweezerBack on the tweezer.
 */
using System.Collections;
using UnityEngine;

public class Stomach_HandTray : MonoBehaviour
{
    public GameObject tweezer;

    /// <summary>
    /// BringTray never resets this, so it counts drops for the whole life of the component. Only a
    /// count of exactly 2 starts TweezerBack.
    /// </summary>
    public int tweezed;

    Stomach_Tweezer _tweezer;

    void Start()
    {
        _tweezer = tweezer.GetComponent<Stomach_Tweezer>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.name == "fish_tweezer")
        {
            print("Fish");

            // Shows the sprite on the collider's parent, then hides and deactivates the collider
            // object itself, so the item leaves the tweezer.
            collider.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            collider.GetComponent<SpriteRenderer>().enabled = false;
            collider.gameObject.SetActive(false);

            // Child 0 is the tray slot for the fish and purple1 items. Child 1 takes the shell and
            // purple2 items.
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            // The tray leaves at 0.5 s with a 0.5 s ease, so the tweezer is armed again at 1 s, as
            // the slide ends.
            Invoke("TrayBack", .5f);
            Invoke("EnableTweezer", 1f);

            tweezed++;

            if (tweezed == 2)
            {
                // Started on the Stomach_Tweezer component, so the coroutine belongs to that
                // object rather than to the tray.
                _tweezer.StartCoroutine("TweezerBack");
            }

            SoundController._SC.particlesEffect();
            SoundController._SC.PlayMetalSound();


        }
        else if (collider.name == "shell_tweezer")
        {
            print("Shell");

            collider.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            collider.GetComponent<SpriteRenderer>().enabled = false;
            collider.gameObject.SetActive(false);

            gameObject.transform.GetChild(1).gameObject.SetActive(true);

            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            Invoke("TrayBack", .5f);
            Invoke("EnableTweezer", 1f);

            tweezed++;

            if (tweezed == 2)
            {
                _tweezer.StartCoroutine("TweezerBack");
            }

            SoundController._SC.particlesEffect();
            SoundController._SC.PlayMetalSound();
        }
        else if (collider.name == "tweezer_purple1")
        {
            print("Purple1");

            collider.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            collider.GetComponent<SpriteRenderer>().enabled = false;
            collider.gameObject.SetActive(false);

            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            Invoke("TrayBack", .5f);
            Invoke("EnableTweezer", 1f);

            tweezed++;

            if (tweezed == 2)
            {
                _tweezer.StartCoroutine("TweezerBack");
            }

            SoundController._SC.particlesEffect();
            SoundController._SC.PlayMetalSound();
        }

        else if (collider.name == "tweezer_purple2")
        {
            print("Purple2");

            collider.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            collider.GetComponent<SpriteRenderer>().enabled = false;
            collider.gameObject.SetActive(false);

            gameObject.transform.GetChild(1).gameObject.SetActive(true);

            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            Invoke("TrayBack", .5f);
            Invoke("EnableTweezer", 1f);

            tweezed++;

            if (tweezed == 2)
            {
                _tweezer.StartCoroutine("TweezerBack");
            }

            SoundController._SC.particlesEffect();
            SoundController._SC.PlayMetalSound();
        }
    }

    IEnumerator ItemAnimation(GameObject item)
    {
        yield return new WaitForSeconds(.1f);

        iTween.MoveTo(item, iTween.Hash("y", 2f, "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(item, iTween.Hash("z", 180, "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", .1f));

        yield return new WaitForSeconds(.31f);

        iTween.MoveTo(item, iTween.Hash("y", .55f, "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(item, iTween.Hash("z", 360, "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", .1f));

    }

    void TrayBack()
    {
        // Moves only local x, to 5; y and z stay as they are. easeInBack pulls back slightly
        // before leaving.
        iTween.MoveTo(gameObject, iTween.Hash("x", 5, "time", .5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
    }

    void EnableTweezer()
    {
        // Needs the tweezer's first child to carry a BoxCollider2D.
        tweezer.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Prepares the tray for another drop: turns its collider back on, hides both item slots and
    /// slides it to local x 0. Nothing else in this component turns the collider back on, so any
    /// further drop needs this call.
    /// </summary>
    public void BringTray()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(false);

        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", .5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }

}
