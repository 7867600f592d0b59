/*
 * Handles the skin step, which acts at once on SkinCollider. It disables both colliders, untags
 * itself, hides its moving child, shows the collider's second child and hides its first. After
 * 0.25 s it snaps back to its tray origin and calls ToolMoveOut.
 */
using UnityEngine;
using System.Collections;

public class F_Surgery_Skin : MonoBehaviour {

	GameObject bottom_tray;

	GameObject moving_tool;

	FE_FSurgery_Manager _Manager;

	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;

		moving_tool = gameObject.transform.GetChild(0).gameObject;

		_Manager = FindObjectOfType<FE_FSurgery_Manager>();
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "SkinCollider") {
			print ("Skin collision");

			collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;

			gameObject.tag = "Untagged";

			moving_tool.SetActive(false);
			collider.transform.GetChild(1).gameObject.SetActive(true);
			// Pop is run on the manager against the moving child, which was deactivated just
			// above.
			_Manager.StartCoroutine ("Pop",moving_tool);
			collider.transform.GetChild(0).gameObject.SetActive(false);
			_Manager.PlayFinishParticles(collider.gameObject);
			StartCoroutine(NextTool());
			
			
		}
		
	}
	
	IEnumerator NextTool ()
	{
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0.0f,0,0),"time",0.1f,"islocal",true,"easetype", iTween.EaseType.linear));
		_Manager.ToolMoveOut();
	}


}
