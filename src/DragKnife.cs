using UnityEngine;
using System.Collections;

public class DragKnife : MonoBehaviour {

	SpriteRenderer tray_knife;
	public GameObject cut;
	ToolsManager _toolsManager;

	// Use this for initialization
	void Start () {
		tray_knife = transform.parent.GetComponent<SpriteRenderer> ();
		_toolsManager = FindObjectOfType<ToolsManager> ();
	}

	Vector2 LastPosition;
	// Will allow the player to drag the knife on mouse click on the knife
	// and store the last position of the knife
	void OnMouseDrag()
	{
		// Dragging works only while the knife still has its tag; finishing the cut untags it so
		// that it can't cut again.
		if (gameObject.tag != "Untagged") {
			// Only downward drags extend the cut; LastPosition is updated every frame, even when
			// nothing moves.
			if(Input.mousePosition.y < LastPosition.y) 
			{
				if (cut.transform.localScale.y < 1 && Application.loadedLevelName != "BloodCount") {
					gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, 
						gameObject.transform.localPosition.y - 0.015f, 0);
					cut.transform.localScale = new Vector3 (cut.transform.localScale.x,
						cut.transform.localScale.y + 0.013f, 0);

					if (cut.transform.localScale.y >= 1) {
						gameObject.tag = "Untagged";
						StartCoroutine (KnifeBack ());
					}
				} 
			}

			if(Input.mousePosition.y < LastPosition.y) 
			{
				// BloodCount moves the knife further per frame (0.025) but grows the cut less
				// (0.009), so about 112 frames are needed against about 77 elsewhere when starting
				// from 0.
				if (cut.transform.localScale.y < 1 && Application.loadedLevelName == "BloodCount") {
					gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, 
						gameObject.transform.localPosition.y - 0.025f, 0);
					cut.transform.localScale = new Vector3 (cut.transform.localScale.x,
						cut.transform.localScale.y + 0.009f, 0);

					if (cut.transform.localScale.y >= 1) {
						gameObject.tag = "Untagged";
						StartCoroutine (KnifeBack ());
					}
				}
			}
		}
		LastPosition = Input.mousePosition;
	}

	// Will send the knife back to its place and play the particle effect
	IEnumerator KnifeBack()
	{
		yield return new WaitForSeconds (0.1f);

		// Play Cut Particles
		SoundController._SC.particlesEffect ();
		// The knife is re-parented so that Vector3.zero lands on the tray slot.
		gameObject.transform.parent = tray_knife.transform;
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", Vector3.zero,
			"time", 0.25f,
			"islocal", true));

		yield return new WaitForSeconds (0.25f);
		tray_knife.enabled = true;
		// The tray sprite is shown and the dragged copy hidden, so the knife looks as if it is
		// back on the tray.
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;

		yield return new WaitForSeconds (0.2f);
		_toolsManager.ToolOut ();
	}
}
