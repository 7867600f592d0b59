/*
 * Docks a torch on "TorchCollider", then after 1 s plays a switch sound and swaps torch_off for
 * torch_on. In the "Throat" scene it enables the colliders object for the next step. In any other
 * scene it plays finish particles on the target instead. Either way MoveTool runs ToolBack with
 * 1.5.
 */
using UnityEngine;
using System.Collections;

public class Eye_Torch : MonoBehaviour {

	private  MoveTool _moveTool;
	public SpriteRenderer torch_off,torch_on;
	public GameObject hint;
	private ToolsManager _toolsManager;
	public GameObject colliders;
	void Start () {
		_moveTool = gameObject.GetComponent<MoveTool>();
		_toolsManager = FindObjectOfType<ToolsManager>();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "TorchCollider")
		{
			gameObject.tag = "Untagged";
			collider.enabled = false;
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-0.95f,1.2f,0),"time",0.5f,"islocal",true));
			iTween.RotateTo(gameObject,iTween.Hash("z",-100,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInOutBack));
			StartCoroutine(TorchAnimation());
			hint.SetActive(false);
		}
	}


	IEnumerator TorchAnimation()
	{
		yield return new WaitForSeconds(1);
		SoundController._SC.PlaySwitchOn();
		torch_off.enabled =false;
		torch_on.enabled = true;
		// The two checks are complementary, so exactly one of the two branches runs.
		if(Application.loadedLevelName == "Throat")
		{
			colliders.SetActive(true);
		}
		if(Application.loadedLevelName != "Throat")
		{
			_toolsManager.PlayFinishParticles(GameObject.Find("TorchCollider"),Vector3.zero);
		}
		_moveTool.StartCoroutine("ToolBack",1.5f);
	}


}
