/*
 * Attaches a dragged inhaler to the object named AsthmaCollider and hides that object's first
 * child. It then plays two spray puffs by bobbing the medicine child down and up, sends the tool
 * back and shows finish particles.
 */
using System.Collections;
using UnityEngine;

public class Asthma_Inhaler : MonoBehaviour
{
    public GameObject medicine;
    MoveTool _moveTool;
    ToolsManager _toolsManager;

    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool>();
        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "AsthmaCollider")
        {
            GetComponent<Asthma_Inhaler>().tag = "Untagged";
            transform.parent = collider.transform;
            collider.enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.09f, 0.21f, 0), "time", 0.25, "islocal", true));
            StartCoroutine(InhalerAnimation());

            collider.transform.GetChild(0).gameObject.SetActive(false);
            SoundController._SC.PlayCollisionSound();
        }
    }

    IEnumerator InhalerAnimation()
    {
        yield return new WaitForSeconds(1f);
        // Each puff is a 0.3 s pause, the spray sound, medicine down to local y 0.68 over 0.25 s,
        // then back up to 0.82; after the first 1 s wait, the last upward move starts 1 + 2 × (0.3
        // + 0.25) = 2.1 s after contact.
        for (int i = 0; i < 2; i++)
        {
            yield return new WaitForSeconds(0.3f);
            SoundController._SC.PlaySpraySound();
            iTween.MoveTo(medicine, iTween.Hash("y", 0.68f, "time", 0.25, "islocal", true));
            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(medicine, iTween.Hash("y", 0.82f, "time", 0.25, "islocal", true));
        }
        _moveTool.StartCoroutine("ToolBack", 1.2f);
        yield return new WaitForSeconds(1f);
        _toolsManager.PlayFinishParticles(GameObject.Find("AsthmaCollider"), Vector3.zero);
    }
}
