/*
 * Docks a dragged syringe on the object named InjectionCollider and animates it through three
 * sprites by crossfading inj1 to inj2 and then inj2 to inj3. It then plays two blood particle
 * systems and starts the tool return and scene switch coroutines.
 */
using System.Collections;
using UnityEngine;

public class Blood_Injection : MonoBehaviour
{
    public GameObject inj1;
    public GameObject inj2;
    public GameObject inj3;
    MoveTool _moveTool;
    public ParticleSystem blood1, blood2;
    SwitchScene _swtichScene;

    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool>();
        _swtichScene = FindObjectOfType<SwitchScene>();
    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "InjectionCollider")
        {
            // Disabling the collider first keeps a second contact from restarting the animation.
            collider.enabled = false;
            GetComponent<Blood_Injection>().tag = "Untagged";
            transform.parent = collider.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.5f, -1f, 0), "time", 0.25, "islocal", true));
            StartCoroutine(InjectionAnimation());
            collider.transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    IEnumerator InjectionAnimation()
    {
        // Zero-time fades hide inj2 and inj3 before their renderers are enabled one second later,
        // so they can then fade in.
        iTween.FadeTo(inj2, iTween.Hash("alpha", 0, "time", 0, "islocal", true));
        iTween.FadeTo(inj3, iTween.Hash("alpha", 0, "time", 0, "islocal", true));
        yield return new WaitForSeconds(1f);
        inj2.GetComponent<SpriteRenderer>().enabled = true;
        inj3.GetComponent<SpriteRenderer>().enabled = true;
        iTween.FadeTo(inj1, iTween.Hash("alpha", 0, "time", 1f, "islocal", true));
        iTween.FadeTo(inj2, iTween.Hash("alpha", 1, "time", 1f, "islocal", true));
        yield return new WaitForSeconds(1f);
        iTween.FadeTo(inj2, iTween.Hash("alpha", 0, "time", 1f, "islocal", true));
        iTween.FadeTo(inj3, iTween.Hash("alpha", 1, "time", 1f, "islocal", true));
        blood1.Play(); blood2.Play();
        // ToolBack gets 2 and SwitchToCharScene_2 gets 3; both coroutines are started on those
        // objects' own MonoBehaviours.
        _moveTool.StartCoroutine("ToolBack", 2);
        _swtichScene.StartCoroutine("SwitchToCharScene_2", 3);
        SoundController._SC.particlesEffect();
    }
}
