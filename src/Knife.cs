/*
 * Hands the knife blade over to the incision when this holder enters the collider named
 * KnifeCollider: the first child is reparented under that collider, tweened into a fixed pose and
 * retagged for dragging, while the holder itself is untagged and reset.
 */
using UnityEngine;

public class Knife : MonoBehaviour {

	GameObject moving_tool;
	CharEye_SP _eye;
	// Use this for initialization
	void Start () {
		moving_tool = gameObject.transform.GetChild (0).gameObject;		
		_eye = FindObjectOfType<CharEye_SP> ();
		StopEyeAnim ();
	}

	void StopEyeAnim()
	{
		if(Application.loadedLevelName == "Stomach")
			_eye.StopEyeAnim ();
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "KnifeCollider") {
			gameObject.tag = "Untagged";
			// Disabling the collider stops a second entry from reparenting the blade again.
			collider.enabled = false;
			moving_tool.transform.parent = collider.transform;

			iTween.MoveTo (moving_tool, iTween.Hash (
				"position", new Vector3(0.77f, -1.05f, 0),
				"time", 0.1f,
				"islocal", true));
			
			iTween.RotateTo (moving_tool, iTween.Hash (
				"z", -9.8f,
				"time", 0.1f,
				"islocal", true));

			moving_tool.transform.localScale = Vector3.one;
			moving_tool.tag = "MoveToolTag";
			gameObject.transform.localPosition = new Vector3 (0, 1, 0);
			collider.transform.GetChild (1).gameObject.SetActive (false);
			SoundController._SC.PlayCollisionSound ();
		}
	}
}
