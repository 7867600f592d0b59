/*
 * Handles a cotton tool rubbed on a target named medicine: each entry into that trigger plays a
 * rubbing sound and counts one hit, and the fifteenth hit ends the step. Until then the drag
 * callbacks work as they do for the other tray tools. After it, the tool is untagged so those
 * callbacks do nothing, and CottonBack animates the medicine away, returns the tool and schedules
 * TrayBack on ToolsManager_2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

public class G2_D_Cotton : MonoBehaviour
{
	GameObject bottom_tray;
	Image tray_img;
	GameObject moving_tool;
	GameObject cap;
	public Vector3 returnPosition;
	ToolsManager_2 _toolsmanager;
	public GameObject hint;
	/// <summary>
	/// Counts trigger entries, not time in contact, and EndDrag does not reset it, so the 15 hits
	/// can be spread over several drags.
	/// </summary>
	int collision_no;
	void Start ()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject; 
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_2> ();
	}

	void OnTriggerEnter2D(Collider2D collider){

		if (collider.name == "medicine")
		{
			
			collision_no++;
			SoundController._SC.PlayCottonBudrubbingSound ();
				
			//if cotton hits medicine 15 times,it returns to tray
			if(collision_no == 15)
			{
				gameObject.tag = "Untagged";
				collider.GetComponent<BoxCollider2D> ().enabled = false;
				// Disabling both colliders stops further entries, so the count stops at 15.
				GetComponent<BoxCollider2D> ().enabled = false;

				StartCoroutine (CottonBack(collider.gameObject));
			}
		}


	}

	IEnumerator CottonBack(GameObject medicine){
		iTween.ScaleTo (medicine, iTween.Hash ("scale", new Vector3 ( 1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
		hint.SetActive (false);
		// Timeline: the medicine grows to 1.2 over 0.2 s, particles play and a 2 s fade starts at
		// 0.2 s, the tool heads back at 0.3 s, ChangeImages runs at 0.55 s and TrayBack at 0.6 s.
		yield return new WaitForSeconds (0.2f);
		_toolsmanager.PlayFinishParticles (medicine.gameObject, new Vector3 (0f, 0f, -100f));
		medicine.GetComponent<Image> ().CrossFadeAlpha(0f,2f,false);
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position",returnPosition,"time", 0.25f, "islocal", true));
		Invoke ("ChangeImages",0.25f);
		_toolsmanager.Invoke ("TrayBack", 0.3f);
	}

	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
			hint.SetActive (true);
			tray_img.enabled = false;
			moving_tool.SetActive (true);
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
			hint.SetActive (false);
			//	the delay is to make sure that the back to tray animation is completed before changing the image
			Invoke ("ChangeImages", 0.21f);
		}
	}


	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
