/*
 * Runs the suction step when the tool reaches the object named SuckerCollider: it spins via
 * TweenRotation, repeats a bulge animation every 1.5 s and crossfades three nerve sprites from the
 * first to the third. When the crossfade ends, it stops the sound, the bulge repeats and the spin,
 * then sends the tool back and plays finish particles.
 */
using System.Collections;
using UnityEngine;

public class Asthma_Sucker : MonoBehaviour
{
    public GameObject nerve1;
    public GameObject nerve2;
    public GameObject nerve3;

    public GameObject bulge;
    MoveTool _moveTool;
    public GameObject hint;
    ToolsManager _toolsManager;


    void Start()
    {
        // A time of 0 makes nerve2 and nerve3 transparent at once, so only nerve1 shows before the
        // animation.
        iTween.FadeTo(nerve2, iTween.Hash("alpha", 0, "time", 0, "islocal", true, "includechildren", false));
        iTween.FadeTo(nerve3, iTween.Hash("alpha", 0, "time", 0, "islocal", true, "includechildren", false));
        // MoveTool is taken from this same object, not searched for in the scene.
        _moveTool = GetComponent<MoveTool>();
        _toolsManager = FindObjectOfType<ToolsManager>();
    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "SuckerCollider")
        {
            GetComponent<Asthma_Sucker>().tag = "Untagged";
            transform.parent = collider.transform;
            collider.enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.18f, -1.4f, 0), "time", 0.25, "islocal", true));

            GetComponent<TweenRotation>().enabled = true;
            InvokeRepeating("BulgeAnimationStart", 0.1f, 1.5f);
            StartCoroutine(NerveAnimation());
            hint.SetActive(false);
        }
    }

    IEnumerator NerveAnimation()
    {
        SoundController._SC.PlaySuckSound();
        nerve2.GetComponent<SpriteRenderer>().enabled = true;
        nerve3.GetComponent<SpriteRenderer>().enabled = true;
        // Timeline from contact: nerve1 fades to nerve2 over 2 s starting at 1.5 s, nerve2 fades
        // to nerve3 over 2 s starting at 5 s, and cleanup runs at 7 s.
        yield return new WaitForSeconds(1.5f);
        iTween.FadeTo(nerve1, iTween.Hash("alpha", 0, "time", 2, "islocal", true, "includechildren", false));
        iTween.FadeTo(nerve2, iTween.Hash("alpha", 1, "time", 2, "islocal", true, "includechildren", false));

        yield return new WaitForSeconds(3.5f);
        iTween.FadeTo(nerve2, iTween.Hash("alpha", 0, "time", 2, "islocal", true, "includechildren", false));
        iTween.FadeTo(nerve3, iTween.Hash("alpha", 1, "time", 2, "islocal", true, "includechildren", false));
        yield return new WaitForSeconds(2f);
        SoundController._SC.stopSuckSound();
        // CancelInvoke stops the repeating BulgeAnimationStart, but a bulge coroutine that is
        // already running still finishes.
        CancelInvoke();
        gameObject.GetComponent<TweenRotation>().enabled = false;
        _moveTool.StartCoroutine("ToolBack", 0.5f);
        _toolsManager.PlayFinishParticles(GameObject.Find("SuckerCollider"), new Vector3(0, -0.15f, 0));
    }

    public void BulgeAnimationStart()
    {
        StartCoroutine(BulgeAnimation());
    }

    IEnumerator BulgeAnimation()
    {
        // Each run takes 1 s: the bulge grows over 0.5 s, starts moving after 0.3 s, then snaps
        // back to zero scale at its start point, all inside the 1.5 s repeat period.
        iTween.ScaleTo(bulge, iTween.Hash("scale", Vector3.one, "time", 0.5f, "islocal", true));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(bulge, iTween.Hash("position", new Vector3(-0.39f, -0.6f, 0), "time", 0.5f, "islocal", true));
        yield return new WaitForSeconds(0.7f);
        bulge.transform.localScale = Vector3.zero;
        bulge.transform.localPosition = new Vector3(-0.02f, 2.72f, 0);
    }
}
