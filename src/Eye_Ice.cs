/*
 * Starts the tool sequence by calling ToolsManager.FirstTool from Start. When dragged onto
 * "IceCollider", it docks the ice pack at the target's origin, tilted -20°. It asks MoveTool to
 * run ToolBack with 3, and plays finish particles on the target 3 s later.
 */
using UnityEngine;

public class Eye_Ice : MonoBehaviour {

	private MoveTool _moveTool;
	public GameObject hint;
	private ToolsManager _toolsManager;
	void Start () {
		_moveTool = gameObject.GetComponent<MoveTool>();
		_toolsManager = FindObjectOfType<ToolsManager>();

		_toolsManager.FirstTool();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "IceCollider")
		{
			gameObject.tag = "Untagged";
			collider.enabled = false;
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true));
			iTween.RotateTo(gameObject,iTween.Hash("z",-20,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInOutBack));
			_moveTool.StartCoroutine("ToolBack",3);
			hint.SetActive(false);
			SoundController._SC.PlayCollisionSound();
			Invoke("playParticles",3.0f);
		}
	}

	void playParticles()
	{
		_toolsManager.PlayFinishParticles(GameObject.Find("IceCollider"),Vector3.zero);
	}
}
