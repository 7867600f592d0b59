/*
 * Counts the glue spots the tool touches and ends the step on the thirteenth. At that point the
 * tool is untagged and sent back, the full stomach fades in, the glue spots fade out, and the
 * scene switch coroutine starts with 1.1 s. Each spot's collider is disabled on contact, so it
 * counts once.
 */
using UnityEngine;

public class Stomach_Glue : MonoBehaviour
{
    int total_glued;

    MoveTool _moveTool;

    public SpriteRenderer stomach_full;
    Color stomach_color;

    public GameObject glue_colliders;

    SwitchScene _switchScene;

    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool>();

        stomach_color = stomach_full.color;

        _switchScene = FindObjectOfType<SwitchScene>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.tag == "GlueColliderTag")
        {
            collider.enabled = false;

            collider.GetComponent<SpriteRenderer>().enabled = true;
            collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            SoundController._SC.PlayMedicineSound();

            total_glued++;

            if (total_glued == 13)
            {
                StomachFadeIn();
            }

        }

    }

    void StomachFadeIn()
    {
        gameObject.tag = "Untagged";
        _moveTool.StartCoroutine("ToolBack", 0.2f);
        iTween.FadeTo(stomach_full.gameObject, iTween.Hash("alpha", 1, "time", 1f, "islocal", true, "includechildren", false));

        // Fades the first 13 children of glue_colliders, so that object needs at least 13
        // children.
        for (int i = 0; i < 13; i++)
        {
            iTween.FadeTo(glue_colliders.transform.GetChild(i).gameObject, iTween.Hash("alpha", 0, "time", 1f, "islocal", true));
        }

        _switchScene.StartCoroutine("SwitchToCharScene", 1.1f);
    }


}
