/*
 * Lets the player squeeze a dropper in two presses. Each press plays a drop that falls and fades
 * over about a second, and fades the object in Dropper.dropper_obj, to half alpha on the first
 * drop and fully out on the second. After the second drop, the dropper returns to its tray. When
 * current_collision reaches total_collisions, ToolsManager.ToolOut is called; otherwise the tray
 * is re-armed.
 */
using System.Collections;
using UnityEngine;

public class Blood_DropperClick : MonoBehaviour
{
    public GameObject dropper_pressed, drop;
    int drop_no;
    Dropper _dropper;
    public Vector3 dropPos;
    public int total_collisions;
    public int current_collision;
    SpriteRenderer tray_dropper;
    ToolsManager _toolsManager;

    void Start()
    {
        _dropper = FindObjectOfType<Dropper>();
        _toolsManager = FindObjectOfType<ToolsManager>();
        tray_dropper = transform.parent.gameObject.GetComponent<SpriteRenderer>();
    }

    void OnMouseDown()
    {
        // The tag is the press lock; PutDrop sets it back to MoveToolTag only after the first
        // drop.
        if (GetComponent<SpriteRenderer>().tag != "Untagged")
        {
            StartCoroutine(PutDrop());
            GetComponent<SpriteRenderer>().tag = "Untagged";
        }
    }

    void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        dropper_pressed.SetActive(false);
    }

    IEnumerator PutDrop()
    {
        drop_no++;
        GameObject obj = _dropper.dropper_obj;

        SoundController._SC.PlayDropperSound();
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        dropper_pressed.SetActive(true);
        iTween.ScaleTo(drop, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(drop, iTween.Hash("y", -1.45f, "time", 0.05f, "islocal", true));
        yield return new WaitForSeconds(0.06f);
        Color drop_color = drop.GetComponent<SpriteRenderer>().color;
        // Ten steps of 0.1 alpha, 0.1 s apart, fade an opaque drop out in one second.
        for (int i = 0; i < 10; i++)
        {
            drop_color.a -= 0.1f;
            drop.GetComponent<SpriteRenderer>().color = drop_color;
            yield return new WaitForSeconds(0.1f);
        }
        if (drop_no == 1)
            iTween.FadeTo(obj, iTween.Hash("alpha", 0.5f, "time", 1f, "islocal", true));
        else
            iTween.FadeTo(obj, iTween.Hash("alpha", 0, "time", 1f, "islocal", true));
        // Resets the drop to its start position, zero scale and opaque white, so the next press
        // can replay it.
        drop.transform.localPosition = dropPos;
        drop.transform.localScale = Vector3.zero;
        drop.GetComponent<SpriteRenderer>().color = Vector4.one;

        if (drop_no != 2)
        {
            gameObject.tag = "MoveToolTag";
        }
        else
        {
            current_collision++;
            StartCoroutine(DropperBack());
            _toolsManager.PlayFinishParticles(obj.transform.parent.gameObject, Vector3.zero);
        }
    }


    IEnumerator DropperBack()
    {
        yield return new WaitForSeconds(1f);
        gameObject.transform.parent = tray_dropper.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "time", 0.25f, "islocal", true));
        yield return new WaitForSeconds(0.25f);
        tray_dropper.enabled = true;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;

        // Example with total_collisions 2: after the first pair of drops, the tray is re-tagged
        // and drop_no reset to 0; after the second pair, ToolOut runs 1 s later.
        if (current_collision == total_collisions)
        {
            yield return new WaitForSeconds(1f);
            _toolsManager.ToolOut();
        }
        else
        {
            tray_dropper.tag = "MoveToolTag";
            drop_no = 0;
        }
    }
}
