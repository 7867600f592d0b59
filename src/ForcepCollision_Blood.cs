/*
 * Handles the docking of the two forceps halves into their slots. The right half sets
 * Forceps.hasTopCollided, which switches the Forceps tray to offering the left half. When the left
 * half docks, the tray is untagged and ForcepAnimation spreads f_top and f_bottom, stretches cut,
 * requests the zoom scene switch and calls ToolOut.
 */
using System.Collections;
using UnityEngine;

 
public class ForcepCollision_Blood : MonoBehaviour {

	private GameObject tray_forcep;
	public GameObject f_top, f_bottom;
	private Forceps _forcep;
	private ToolsManager _toolManager;
	public GameObject cut;
	private SwitchScene _switchScene;

	public Vector3 top_position, bottom_pos;



	// Use this for initialization
	void Start () {
		// This assumes the hierarchy tray > forceps > this half, and uses the grandparent as the
		// tray.
		tray_forcep = gameObject.transform.parent.parent.gameObject;
		_forcep = FindObjectOfType( typeof(Forceps) ) as Forceps;
		_toolManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;
		_switchScene = FindObjectOfType( typeof(SwitchScene) ) as SwitchScene;
	}

	void OnTriggerEnter2D ( Collider2D collider ) {

		// Both names must match, so each half docks only on its own slot.
		if ( gameObject.name == "forcep_right" && collider.name == "ForcepColl_right" ) {

			// From now on, Forceps.OnMouseUp and ChangeImages act on the left half, so the docked
			// right half is neither sent back nor hidden when this drag ends.
			_forcep.hasTopCollided = true;
			
			//end collider
			GetComponent < BoxCollider2D >().enabled = false;
			// Disabling both colliders stops the docked half from triggering again.
			collider.GetComponent < BoxCollider2D >().enabled = false;
			
			//stay near the collider
			gameObject.transform.parent = collider.transform;
			
			//stop moving
			iTween.MoveTo( gameObject.gameObject, iTween.Hash( "position", new Vector3( .65f, 0f, 0f ), "time", .25, "islocal", true ) );
			iTween.RotateTo ( gameObject, iTween.Hash ( "z", 85, "time", .25, "islocal", true ) );
			// The fixed 0.34 scale replaces the enlarged scale that Forceps applied on pick-up.
			gameObject.transform.localScale = new Vector3 ( 0.34f, 0.34f, 0.34f );
			//stop highlight
			collider.transform.GetChild(0).GetComponent < SpriteRenderer >().enabled = false;
			SoundController._SC.PlayCollisionSound();


		} else if ( gameObject.name == "forcep_left" && collider.name == "ForcepColl_left" ) {

			// An untagged tray makes Forceps ignore all further mouse input, which ends the
			// forceps step.
			tray_forcep.tag = "Untagged";
			// The untagged tray skips Forceps.OnMouseUp, so the hint is hidden here.
			_forcep.hint_bottom.SetActive(false);
			//end collider
			GetComponent < BoxCollider2D >().enabled = false;
			collider.GetComponent < BoxCollider2D >().enabled = false;
			
			//stay near the collider
			gameObject.transform.parent = collider.transform;
			
			//stop moving
			iTween.MoveTo( gameObject.gameObject, iTween.Hash( "position", new Vector3( -.65f, 0f, 0f ), "time", .25, "islocal", true ) );
			iTween.RotateTo ( gameObject, iTween.Hash ( "z", 85, "time", .25, "islocal", true ) );
			SoundController._SC.PlayCollisionSound();
			// ForcepAnimation waits 1 s, so the 0.25 s docking move and rotation finish first.
			StartCoroutine ( ForcepAnimation () );
			gameObject.transform.localScale = new Vector3 ( 0.34f, 0.34f, 0.34f );

			//stop highlight
			collider.transform.GetChild(0).GetComponent < SpriteRenderer >().enabled = false;
			SoundController._SC.PlayCollisionSound();


		}
	}
	
	IEnumerator ForcepAnimation () {
		yield return new WaitForSeconds(1f);
		// The halves spread along local x to 0.9 and -0.95 while cut stretches to x 1, all over
		// 0.7 s.
		iTween.MoveTo ( f_top, iTween.Hash ( "x", 0.9f, "time", 0.7f, "islocal", true ) );
		iTween.MoveTo ( f_bottom, iTween.Hash ( "x", -0.95f, "time", 0.7f, "islocal", true ) );
		iTween.ScaleTo ( cut, iTween.Hash ( "x", 1, "time", 0.7f, "islocal", true ) );

		// The scene switch and ToolOut are requested right away, alongside the 0.7 s tweens rather
		// than after them.
		_switchScene.StartCoroutine ( "SwitchToZoomScene_2", 0.1f );
		_toolManager.ToolOut ();
		SoundController._SC.particlesEffect();


	}

	/// <summary>
	/// Reverses the spread to x ±0.65 and cut x 0.2, then after 0.7 s slides both halves out to x
	/// ±6.
	/// </summary>
	IEnumerator ForcepBack () {
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo ( f_top, iTween.Hash ( "x", .65f, "time", 0.7f, "islocal", true ) );
		iTween.MoveTo ( f_bottom, iTween.Hash ( "x", -.65f, "time", 0.7f, "islocal", true ) );
		iTween.ScaleTo ( cut, iTween.Hash ( "x", .2f, "time", 0.7f, "islocal", true ) );

		yield return new WaitForSeconds (0.7f);
		iTween.MoveTo ( f_top, iTween.Hash ( "x", 6, "time", 0.5f, "islocal", true ) );
		iTween.MoveTo ( f_bottom, iTween.Hash ( "x", -6f, "time", 0.5f, "islocal", true ) );
		SoundController._SC.PlayPopupWooshSound();
	}
}
