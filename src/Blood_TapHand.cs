/*
 * A click hides this object's first child, asks SwitchScene to run SwitchToZoomScene, and calls
 * ToolsManager.FirstTool two seconds later.
 */
using UnityEngine;

public class Blood_TapHand : MonoBehaviour {

	private SwitchScene _switchScene;
	private ToolsManager _toolsManager;

	// Use this for initialization
	void Start () {
		_switchScene = FindObjectOfType( typeof(SwitchScene) ) as SwitchScene;
		_toolsManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;
	}

	void OnMouseDown() {
		gameObject.transform.GetChild ( 0 ).gameObject.SetActive(false);
		_switchScene.StartCoroutine ( "SwitchToZoomScene", 0.1f );
		_toolsManager.Invoke ( "FirstTool", 2f );
	}

}
