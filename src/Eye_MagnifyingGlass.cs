/*
 * Docks a magnifying glass on "MagnifyingCollider" and then changes to the zoom scene on a timer.
 * Counting from contact: it returns under the tray at 0.7 s and hides its child sprite and red_eye
 * at 1.8 s. SwitchToZoomScene swaps the scenes at 1.9 s (0.7 + 0.2 delay + 1).
 * ToolsManager.ToolOut is called at 3.0 s.
 */
using UnityEngine;
using System.Collections;

public class Eye_MagnifyingGlass : MonoBehaviour {
	private MoveTool _moveTool;
	private SwitchScene _switchScene;
	GameObject bottom_tray;
	private ToolsManager _toolsManager;
	public GameObject red_eye;
	public GameObject hint;

	private CharEye_SP _eyeAnim;
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		_moveTool = gameObject.GetComponent<MoveTool>();
		_switchScene = FindObjectOfType<SwitchScene>();
		_toolsManager = FindObjectOfType<ToolsManager>();
		_eyeAnim = FindObjectOfType<CharEye_SP>();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "MagnifyingCollider")
		{
			gameObject.tag = "Untagged";
			collider.enabled = false;
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0.45f,0.15f,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			iTween.RotateTo(gameObject,iTween.Hash("z",57,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInOutBack));
			StartCoroutine(SwithMagnifyingParent());
			hint.SetActive(false);
			SoundController._SC.PlayCollisionSound();
		}
	}

	IEnumerator SwithMagnifyingParent()
	{
		yield return new WaitForSeconds(0.7f);
		// Reparenting only changes the parent; no tween moves it, so it keeps its world position
		// until hidden.
		gameObject.transform.parent = bottom_tray.transform;
		// Started by name with its float argument, so the coroutine name in SwitchScene must match
		// this string.
		_switchScene.StartCoroutine("SwitchToZoomScene",0.2f);
		yield return new WaitForSeconds(1.1f);
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		red_eye.SetActive(false);
		yield return new WaitForSeconds(1.2f);
		_toolsManager.ToolOut();

	}

}
