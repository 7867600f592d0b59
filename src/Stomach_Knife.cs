/*
 * Counts the cuts made as the knife passes over tagged cut spots. Each spot shows its cut sprite,
 * hides its first child and stops colliding. On the last cut the knife is untagged, and KnifeBack
 * returns it, hides the moving tool, fades out the full stomach and the cut marks, and calls
 * ToolsManager.ToolOut.
 */
using System.Collections;
using UnityEngine;

public class Stomach_Knife : MonoBehaviour
{

    int cut_no;

    public int total_collision;

    GameObject moving_tool;

    ToolsManager _toolsManager;

    public SpriteRenderer stomach_full;
    public GameObject knife_colliders;

    void Start()
    {
        // Needs a first child.
        moving_tool = gameObject.transform.GetChild(0).gameObject;

        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.tag == "KnifeColliderTag")
        {
            collider.enabled = false;

            collider.GetComponent<SpriteRenderer>().enabled = true;
            collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            cut_no++;

            if (cut_no == total_collision)
            {
                gameObject.tag = "Untagged";
                StartCoroutine(KnifeBack());

                SoundController._SC.particlesEffect();
            }
        }
    }

    IEnumerator KnifeBack()
    {
        yield return new WaitForSeconds(.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 1, 0), "time", .25f, "islocal", true));

        // 0.23 s is just under the 0.25 s move, so the sprite swap happens as the knife arrives.
        yield return new WaitForSeconds(.23f);

        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        moving_tool.gameObject.SetActive(false);

        iTween.FadeTo(stomach_full.gameObject, iTween.Hash("alpha", 0, "time", 1f, "islocal", true, "includechildren", false));

        // GetChild throws on an index out of range, so knife_colliders needs at least
        // total_collision children.
        for (int i = 0; i < total_collision; i++)
        {
            iTween.FadeTo(knife_colliders.transform.GetChild(i).gameObject, iTween.Hash("alpha", 0, "time", 1f, "islocal", true));
        }

        _toolsManager.ToolOut();

    }

}
