using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class G2_D_Drill : MonoBehaviour
{

	GameObject bottom_tray;
	Image tray_img;
	GameObject moving_tool;
	public Vector3 returnPosition;
	ToolsManager_2 _toolsmanager;
	int collision_no;
	public GameObject clip_collider;
	public GameObject mask;
	public GameObject hint_left;
	public GameObject hint_right;
	bool canMove=false;

	// Use this for initialization
	void Start ()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject; 
		_toolsmanager = FindObjectOfType<ToolsManager_2> ();
		// Turned on only while dragging so the drill cannot hit a screw spot from the tray.
		GetComponent<Collider2D> ().enabled = false;
	}

	void OnTriggerEnter2D(Collider2D collider){
		


		// Both screw spots share this handler, and collision_no counts how many have been drilled.
		if (collider.name == "drillColl_left" || collider.name == "drillColl_right")
		{
			
			collision_no++;
			// Untagged stops further drags during the animation; DrillAnimation gives back a tag
			// if a screw is still left.
			gameObject.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			//parenting the moving tool to the bone
			gameObject.transform.parent = collider.transform;

			//this is the drill
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3( 79f, -201f, 0f),"time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z",333, "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));

			//this is the screw
			GameObject screw = collider.transform.parent.GetChild (0).gameObject;

			//Calls the drilling animation(screw and drill rotation, drill size increase and decrease)
			StartCoroutine (DrillAnimation(screw));

			//hides the normal screw,so that,only the rotating screw is visible
			collider.transform.GetChild (0).GetComponent<Image> ().enabled = false;
			// EndDrag skips the untagged tool, so the hints are hidden here.
			hint_left.SetActive (false);
			hint_right.SetActive (false);


		}
	}


	IEnumerator DrillAnimation(GameObject screw){

		// Starts after the 0.2 s move into place.
		yield return new WaitForSeconds (0.21f);
		//plays the drill sound if the drilling starts
		SoundController._SC.PlayDrillSound();

		//plays the drill size animation
		moving_tool.GetComponent<TweenScale>().enabled=true;
		//plays the screw animation
		screw.GetComponent<TweenRotation>().enabled=true;

		//the drill image is disabled so that the bone is visible
		moving_tool.GetComponent<Image>().enabled=false;

		// The 3 s wait is how long the drill and screw tweens run.
		yield return new WaitForSeconds (3f);
		//after the screw rotates and tights itsel,the respective sounds are played
		SoundController._SC.stopDrillSound();
		SoundController._SC.PlayScrewTightSound();

		//to stop the animations
		moving_tool.GetComponent<TweenScale>().enabled=false;
		screw.GetComponent<TweenRotation>().enabled=false;

		//for parenting the object back to the tray
		this.gameObject.transform.parent = bottom_tray.transform;
		moving_tool.GetComponent<Image>().enabled=true;
		_toolsmanager.PlayFinishParticles (screw, new Vector3 (0f, 0f, -100f));

		//if the screw is not tight,both the screws rotate back to normal,and drill comes back to position
		//else,the clip moves to its position if two screw are colliding
		if (collision_no != 2) {

			iTween.RotateTo (this.gameObject, iTween.Hash ("z", 0, "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds (0.21f);
			// The tag comes back after the 0.2 s rotation, so dragging works again only once the
			// drill is upright.
			this.gameObject.tag = "MoveToolTag";

		} else {
			yield return new WaitForSeconds (0.3f);
			iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0.25f, "islocal", true));
			Invoke ("ChangeImages",0.21f);
			_toolsmanager.Invoke ("TrayBack", 0.5f);
			// Under the mask at sibling index 1, the clip target becomes part of the scene for the
			// clip step.
			clip_collider.transform.parent = mask.transform;
			clip_collider.transform.SetSiblingIndex (1);
		}
	}

	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			// canMove is cleared in ChangeImages, so Drag does nothing between a drag ending and
			// the next one beginning.
			canMove = true;
			hint_left.SetActive (true);
			hint_right.SetActive (true);
			GetComponent<Collider2D> ().enabled = true;
		}
	}

	public void Drag(){
		if (gameObject.tag != "Untagged" && canMove == true) {
			gameObject.transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
		}
	}

	public void EndDrag(){
		if (gameObject.tag != "Untagged" ) {
			iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0, "time", 0.25f, "islocal", true));

			//	the delay is to make sure that the back to tray animation is completed before changing the image
			Invoke ("ChangeImages", 0.21f);
			hint_left.SetActive (false);
			hint_right.SetActive (false);
			// Off before the return tween, so a drill on its way back cannot hit a screw spot.
			GetComponent<Collider2D> ().enabled = false;
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
		canMove = false;
	}

}
