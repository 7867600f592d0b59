/*
 * Counts dirt spots cleaned by the moving cotton tool. Each rub lowers a spot's alpha, and a spot
 * counts only once its alpha has fallen below zero. When the count reaches total_collisions, the
 * tray cotton is untagged, the tool is sent back to it, and ToolsManager.ToolOut follows half a
 * second later.
 */
using System.Collections;
using UnityEngine;

public class Stomach_CottonCollision : MonoBehaviour
{
    public Vector3 returnPosition;
    public GameObject tray_cotton;

    public int total_collisions;
    public int current_collision;

    ToolsManager _toolManager;


    void Start()
    {
        _toolManager = FindObjectOfType<ToolsManager>();
    }


    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.tag == "CottonColliderTag")
        {

            SpriteRenderer sp = collider.GetComponent<SpriteRenderer>();

            Color tmp = sp.color;

            // Each hit while alpha is zero or more lowers it by 0.1. Starting from 1, that takes
            // about eleven rubs before a further hit counts the spot.
            if (tmp.a >= 0)
            {

                tmp.a -= .1f;

                sp.color = tmp;
                SoundController._SC.PlayCottonBudrubbingSound();
            }
            else
            {



                current_collision++;

                // Disabling the collider keeps a cleaned spot from being counted twice.
                collider.enabled = false;
                collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

                _toolManager.PlayFinishParticles(collider.gameObject, Vector3.zero);

                if (current_collision == total_collisions)
                {
                    print("Dirt Cleaned!");

                    tray_cotton.tag = "Untagged";
                    StartCoroutine(CottonBack());
                }


            }
        }
    }

    IEnumerator CottonBack()
    {
        gameObject.transform.parent = tray_cotton.transform;

        // This is a local position under tray_cotton, because the tool was reparented just above.
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", .25, "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", .25f, "islocal", true));

        yield return new WaitForSeconds(.5f);
        _toolManager.ToolOut();
    }
}
