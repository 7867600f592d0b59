/*
 * On reaching the object named KnifeCollider, moves the knife child under that collider, tilts it
 * to -5 degrees, tags it MoveToolTag and resets this holder to local (-0.18, 0.94, 0).
 */
using UnityEngine;

public class Blood_Knife : MonoBehaviour
{
    GameObject moving_tool;
	void Start ()
    {
        moving_tool = gameObject.transform.GetChild(0).gameObject;
	}
	
	void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "KnifeCollider")
        {
            GetComponent<Blood_Knife>().tag = "Untagged";
            collider.enabled = false;
            moving_tool.transform.parent = collider.transform;
            iTween.MoveTo(moving_tool, iTween.Hash("position", new Vector3(-0.33f, -1.55f, 0), "time", 0.1f, "islocal", true));
            iTween.RotateTo(moving_tool, iTween.Hash("z", -5f, "time", 0.1f, "islocal", true));
            moving_tool.transform.localScale = Vector3.one;
            moving_tool.tag = "MoveToolTag";
            gameObject.transform.localPosition = new Vector3(-0.18f, 0.94f, 0);

            // Hides the collider's child at index 2, the third one counting from zero.
            collider.transform.GetChild(2).gameObject.SetActive(false);
             SoundController._SC.PlayCollisionSound();
        }
    }
}
