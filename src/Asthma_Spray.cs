/*
 * On touching the object named SprayCollider, hands the grandchild spray over to that collider,
 * tweens it into place, tags it MoveToolTag and resets this holder to local (0, 1.4, 0).
 */
using UnityEngine;

public class Asthma_Spray : MonoBehaviour
{
    MoveTool_2 _moveTool;
    GameObject moving_tool;
    GameObject pressed_spray;
    public ParticleSystem SprayParticle;
    int clicks;
    public GameObject hint;

    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool_2>();
        moving_tool = gameObject.transform.GetChild(0).transform.GetChild(0).gameObject;
        pressed_spray = moving_tool.transform.GetChild(0).gameObject;
    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "SprayCollider")
        {
            GetComponent<Asthma_Spray>().tag = "Untagged";
            // Only the grandchild is reparented; this object stays where it is until the
            // localPosition line below moves it.
            moving_tool.transform.parent = collider.transform;
            collider.enabled = false;

            iTween.MoveTo(moving_tool, iTween.Hash("position", new Vector3(0.8f, -1.6f, 0), "time", 0.25, "islocal", true));

            gameObject.transform.localPosition = new Vector3(0, 1.4f, 0);
            moving_tool.tag = "MoveToolTag";
            hint.SetActive(false);
        }
    }
}
