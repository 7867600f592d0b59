/*
 * Applies a bandage when the tool touches "BandageCollider". It hides the tool's child sprite and
 * shows the target's own sprite in its place, then plays a sound and finish particles. ToolBack is
 * run on the first MoveTool that FindObjectOfType returns, which need not be on this object.
 */
using UnityEngine;

public class Eye_Bandage : MonoBehaviour {

	public GameObject hint;
	private MoveTool _moveTool;
	private ToolsManager _toolManager;
	void Start () {
		_moveTool = FindObjectOfType<MoveTool>();
		_toolManager = FindObjectOfType<ToolsManager>();
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "BandageCollider")
		{
			gameObject.tag = "Untagged";
			collider.enabled = false;
			gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			collider.GetComponent<SpriteRenderer>().enabled = true;
			hint.SetActive(false);
			SoundController._SC.PlayBandageSound();
			_moveTool.StartCoroutine("ToolBack",1);
			_toolManager.PlayFinishParticles(GameObject.Find("BandageCollider"), Vector3.zero);
		}
	}
}
