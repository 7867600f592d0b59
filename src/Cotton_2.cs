/*
 * Wipes away dirt images tagged CottonColliderTag: each trigger entry lowers an image's alpha by
 * 0.1. Once the alpha is below zero, the image is counted and its collider and its first child's
 * image are turned off; reaching total_collisions sends the cotton back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cotton_2 : MonoBehaviour
{
    ToolsManager _toolManager;
    public int total_collisions;
    public int current_collision;
    MoveTool_2 _moveTool;

    void Start()
    {
        _toolManager = FindObjectOfType<ToolsManager>();
        _moveTool = gameObject.GetComponent<MoveTool_2>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "CottonColliderTag")
        {
            Image img = collider.GetComponent<Image>();
            Color color = img.color;
            // From alpha 1, about ten entries bring the image near zero, and the count only moves
            // on a later entry after alpha has dropped below zero.
            if (color.a >= 0.0f) 
            {
                color.a -= 0.1f;
                img.color = color; 
            }
            else
            {
                current_collision++;
                collider.enabled = false;
                collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

                if (current_collision == total_collisions)
                {
                    print("Dirt Cleaned!");
                    gameObject.tag = "Untagged";
                    _moveTool.StartCoroutine("ToolBack", 0.1f);
                }
            }
        }
    }
}
