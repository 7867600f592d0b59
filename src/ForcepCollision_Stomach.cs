using UnityEngine;
using System.Collections;

public class ForcepCollision_Stomach : MonoBehaviour {

	GameObject tray_forcep;
	public GameObject f_top, f_bottom;
	Forceps _forcep;
	ToolsManager _toolManager;
	public GameObject cut;
	SwitchScene _switchScene;
	public Vector3 top_position, bottom_pos;

	// Use this for initialization
	void Start () {
		// Assumes the hierarchy is tray, then an intermediate object, then this forcep.
		tray_forcep = gameObject.transform.parent.parent.gameObject;
		_forcep = FindObjectOfType<Forceps> ();
		_toolManager = FindObjectOfType<ToolsManager> ();
		_switchScene = FindObjectOfType<SwitchScene> ();
	}

	// Will smoothly detect if the forceps top or bottom have collided, if top has collided it will 
	// smoothly move the forcep in place, same if bottom has collided only smoothly will move the_forcep to stick
	void OnTriggerEnter2D(Collider2D collider)
	{
		// Tells if the top forcep has collided and is it the correct forcep
		if (gameObject.name == "forcep_right" && collider.name == "ForcepColl_right") {
			_forcep.hasTopCollided = true;
			// Both colliders are disabled so that the same pair can't trigger again.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent = collider.transform;

			// Emerge the forceps to their collision place
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", new Vector3 (0.65f, 0, 0),
				"time", 0.25,
				"islocal", true));

			// Do the necessary actions that are to be taken after collision
			gameObject.transform.localScale = new Vector3 (0.34f, 0.34f, 0.34f);
			collider.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			SoundController._SC.PlayCollisionSound ();
		}
		// Tells if the bottom forcep has collided and is it the correct forcep 
		else if(gameObject.name == "forcep_left" && collider.name == "ForcepColl_left") {
			// Untagging the tray ends dragging, which makes the left half the final step.
			tray_forcep.tag = "Untagged";
			// The untagged tray skips Forceps.OnMouseUp, so the hint is hidden here.
			_forcep.hint_bottom.SetActive(false);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent = collider.transform;

			// Emerge the forceps to their collision place
			iTween.MoveTo (gameObject, iTween.Hash (
				"position", new Vector3 (-0.65f, 0, 0),
				"time", 0.25,
				"islocal", true));

			// Call the animation for the forceps once collided
			SoundController._SC.PlayCollisionSound ();
			StartCoroutine(ForcepAnimation());

			// Do the necessary actions that are to be taken after collision
			gameObject.transform.localScale = new Vector3 (0.34f, 0.34f, 0.34f);
			collider.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			SoundController._SC.PlayCollisionSound ();
		}
	}

	// Will move the forceps in its position with animation, widen the cut and switch to the zoom scene
	IEnumerator ForcepAnimation()
	{
		// The 1s wait lets the 0.25s snap finish and leaves a pause before the cut widens.
		yield return new WaitForSeconds (1);

		// Starts the animation for the forceps when they are on their appropriate places
		iTween.MoveTo (f_top, iTween.Hash (
			"x", 0.75f,
			"time", 0.7f,
			"islocal", true));

		iTween.MoveTo (f_bottom, iTween.Hash (
			"x", -0.75f,
			"time", 0.7f,
			"islocal", true));

		iTween.ScaleTo (cut, iTween.Hash (
			"x", 1,
			"time", 0.7f,
			"islocal", true));

		// Started by name on the SwitchScene component with a 0.1f argument.
		_switchScene.StartCoroutine ("SwitchToZoomScene", 0.1f);

		_toolManager.ToolOut ();
		SoundController._SC.particlesEffect ();
	}

	// Will move the forceps to their initial position and play out the sound
	IEnumerator ForcepBack()
	{
		yield return new WaitForSeconds (0.5f);

		iTween.MoveTo (f_top, iTween.Hash (
			"x", 0.65f,
			"time", 0.7f,
			"islocal", true));

		iTween.MoveTo (f_bottom, iTween.Hash (
			"x", -0.65f,
			"time", 0.7f,
			"islocal", true));

		iTween.ScaleTo (cut, iTween.Hash (
			"x", 0.2f,
			"time", 0.7f,
			"islocal", true));

		yield return new WaitForSeconds (0.7f);

		iTween.MoveTo (f_top, iTween.Hash (
			"x", 6,
			"time", 0.5f,
			"islocal", true));

		iTween.MoveTo (f_bottom, iTween.Hash (
			"x", -6f,
			"time", 0.5f,
			"islocal", true));
		SoundController._SC.PlayPopupWooshSound ();
	}
}
