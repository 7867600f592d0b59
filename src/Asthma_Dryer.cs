/*
 * Snaps a dragged dryer onto the object named DryerCollider, plays its particles, sends the tool
 * back and, four seconds later, asks ToolsManager for finish particles at that collider.
 */
using System.Collections;
using UnityEngine;

public class Asthma_Dryer : MonoBehaviour
{
    MoveTool _moveTool;
    public ParticleSystem dryerParticle;
    public GameObject hint;
    ToolsManager _toolsManager;


    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool>();
        _toolsManager = FindObjectOfType<ToolsManager>();
    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "DryerCollider")
        {
            GetComponent<Asthma_Dryer>().tag = "Untagged";
            // Disabling the collider stops further trigger hits, and reparenting makes the local
            // tween targets below relative to that collider.
            transform.parent = collider.transform;
            collider.enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, -2.34f, 0), "time", 0.5f, "islocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.1f, "islocal", true));

            dryerParticle.Play();
            _moveTool.StartCoroutine("ToolBack", 4);
            hint.SetActive(false);
            StartCoroutine(PlayFinishParticles(collider.gameObject));
        }
    }


    IEnumerator PlayFinishParticles(GameObject coll)
    {
        // Waits the same 4 s value that was passed to ToolBack before the step gets its finish
        // particles.
        yield return new WaitForSeconds(4f);
        _toolsManager.PlayFinishParticles(coll, new Vector3(0, -0.15f, 0));
    }
}
