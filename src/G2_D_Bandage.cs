/*
 * Drives a bandage tool that the player drags from the tray onto a wound target. Dragging shows
 * the hints and turns on the tool's collider, and releasing over nothing tweens the tool back and
 * restores the tray icon. Touching a collider tagged BandageColliderTag starts a timed sequence
 * that untags the tool, slides it while stretching the bandage, returns it to the tray and asks
 * ToolsManager_2 to run GameplayEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

public class G2_D_Bandage : MonoBehaviour
{
	GameObject bottom_tray;
	Image tray_img;
	GameObject moving_tool;
	GameObject cap;
	public Vector3 returnPosition;
	ToolsManager_2 _toolsmanager;
	GameObject bandage;
	GameObject curr_collider;
	public GameObject [] hints;
	GameObject go;

	// Use this for initialization
	void Start ()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_2> ();
		// The collider stays off until BeginDrag, so the tool cannot trigger while it rests in the
		// tray.
		GetComponent<Collider2D>().enabled=false;
	}

	void OnTriggerEnter2D(Collider2D collider){

		if (collider.tag == "BandageColliderTag")
		{
			go=collider.gameObject;
			// Clearing the tag makes BeginDrag, Drag and EndDrag return at once, and disabling
			// both box colliders keeps this trigger from firing again.
			gameObject.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			GetComponent<BoxCollider2D> ().enabled =		 		false;
			// Parenting to the target makes the later local tweens, such as the move to (70, 18,
			// 0) and the slide along x, relative to that target.
			gameObject.transform.parent = collider.transform;
			bandage = collider.transform.GetChild (0).gameObject.gameObject;
			// Moving the target to the last sibling draws it over the other UI siblings under the
			// same parent.
			collider.transform.SetAsLastSibling ();
			curr_collider = collider.gameObject;
			collider.transform.GetChild (1).GetComponent<Image> ().enabled = false;
			// EndDrag skips the untagged tool, so the hints are hidden here.
			for (int i = 0; i < hints.Length; i++) {
				hints [i].SetActive (false);
			}
			SoundController._SC.PlayBandageSound();
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (70f, 18f, 0f), "time", 0.25f, "islocal", true));
			StartCoroutine (BandageAnimation ());
		}
	}

	IEnumerator BandageAnimation(){
		// Timeline from the trigger: the 0.25 s approach tween ends, this waits until 0.5 s, the
		// 1.2 s slide and bandage stretch run together until 1.7 s, and BandageBack fires at 2.0
		// s.
		yield return new WaitForSeconds (0.5f); 
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 226, "time", 1.2f, "islocal", true,"easetype",iTween.EaseType.linear) );
		iTween.ScaleTo (bandage, iTween.Hash ("y", 1, "time", 1.2f, "islocal", true,"easetype",iTween.EaseType.linear));
		Invoke ("BandageBack", 1.5f);
	}

	void BandageBack(){
		// Reparenting before the tween makes returnPosition, a local position, resolve against the
		// tray again; the tag stays Untagged, so the tool cannot be dragged afterwards.
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time", 0.25f, "islocal", true));
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0.25, "islocal", true));
		Invoke ("ChangeImages",0.25f);
		SoundController._SC.particlesEffect();
		_toolsmanager.Invoke("GameplayEnd",0.5f);
	}

	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			for (int i = 0; i < hints.Length; i++) {
				hints [i].SetActive (true);
			}
			GetComponent<Collider2D>().enabled=true;
		}
	}

	public void Drag(){
		if (gameObject.tag != "Untagged") {
			gameObject.transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));


		}
	}

	public void EndDrag(){
		if (gameObject.tag != "Untagged") {
			iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));

			//	the delay is to make sure that the back to tray animation is completed before changing the image
			Invoke ("ChangeImages", 0.21f);
			for (int i = 0; i < hints.Length; i++) {
				hints [i].SetActive (false);
			}
			GetComponent<Collider2D>().enabled=false;
		}
	}


	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
