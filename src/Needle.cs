using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Needle : MonoBehaviour {

	public GameObject bottom_tray;
	public int total_collisions = 0;
	int current_collision = 0;
	MoveTool _moveTool;
	public GameObject moving_tool;
	ForcepCollision_Stomach _forcep;
	ToolsManager _toolsManager;
	bool allSewed;

	// Use this for initialization
	void Start () {
		// bottom_tray is overwritten with the parent here, so the value set in the inspector is
		// ignored.
		bottom_tray = gameObject.transform.parent.gameObject;
		_moveTool = gameObject.GetComponent<MoveTool> ();
		_forcep = FindObjectOfType<ForcepCollision_Stomach> ();
		// Needle.Start ends the forcep step by pulling the forceps away.
		_forcep.StartCoroutine ("ForcepBack");
		_toolsManager = FindObjectOfType<ToolsManager> ();
	}

	// Will detect the needle collision
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "NeedleColliderTag") {
			// Both colliders go off until the stitch animation finishes, so one hole can't count
			// twice.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.enabled = false;
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;

			iTween.MoveTo (gameObject, iTween.Hash (
				"position", new Vector3(-0.03f, 0.33f, 0),
				"time", 0.25f,
				"islocal", true));

			StartCoroutine (SewAnimation (collider.gameObject));
			// The counter goes up before SewAnimation reaches its check, because the coroutine
			// first waits 0.1s.
			current_collision++;

			moving_tool.GetComponent<BoxCollider2D> ().enabled = false;
			collider.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			SoundController._SC.PlayStitchesSound ();
		}
	}

	// Will do the necessary actions after the collision
	IEnumerator SewAnimation(GameObject sew)
	{
		yield return new WaitForSeconds (0.1f);

		SoundController._SC.PlayStitchesSound ();

		// Will provide stitching animation
		iTween.RotateTo (gameObject, iTween.Hash (
			"z", -40,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.21f);
		iTween.RotateTo (gameObject, iTween.Hash (
			"z", 0,
			"time", 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		// Will show the stitch on the sewed hole
		yield return new WaitForSeconds (0.2f);
		sew.transform.GetChild (0).gameObject.SetActive (true);

		// Once all the holes of incision are stitched we will use this to enable the needle
		// to sit on its place and allow for further actions
		if (current_collision != total_collisions) {
			yield return new WaitForSeconds (0.1f);
			gameObject.transform.parent = bottom_tray.transform;
			gameObject.tag = "MoveToolTag";
			gameObject.GetComponent<BoxCollider2D> ().enabled = true;
			gameObject.transform.parent = bottom_tray.transform;
			moving_tool.GetComponent<BoxCollider2D> ().enabled = true;
		} else if (!allSewed) {

			// allSewed makes sure ToolBack and the finish particles run only once.
			allSewed = true;
			_moveTool.StartCoroutine ("ToolBack", 0.2f);
			_toolsManager.PlayFinishParticles (sew.transform.parent.gameObject, Vector3.zero);
		}
	}
}
