/*
 * Runs the laser step. On touching LaserCollider, the tool disables that collider, untags itself
 * so the drag handlers stop, snaps onto the mark and starts LaserAni. LaserAni plays the moving
 * child's Laser animation, fills the mark image, returns the tool under bottom_tray and calls
 * ToolMoveOut on the manager.
 */
using UnityEngine;
using System.Collections;

public class FSurgery_laser : MonoBehaviour {
	
	UnityEngine.UI.Image laser_cut;
	
	GameObject moving_tool;
	
	GameObject bottom_tray;

	int laser;

	FE_FSurgery_Manager _Manager;
	void Start () {
		
		moving_tool = gameObject.transform.GetChild(0).gameObject; 
		
		bottom_tray = gameObject.transform.parent.gameObject;

		_Manager = FindObjectOfType<FE_FSurgery_Manager>();
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "LaserCollider") {
			
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			// Parenting to the collider makes the (-90,240) move and the 215 rotation relative to
			// the mark.
			gameObject.transform.parent =collider.transform;
			gameObject.tag = "Untagged";
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(-90,240,0),"time",0.3,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.RotateTo (gameObject,iTween.Hash("z",215,"time",0.3,"islocal",true,"easetype",iTween.EaseType.linear));

			collider.transform.GetChild(0).gameObject.SetActive(false);
			StartCoroutine(LaserAni(collider.gameObject));
		}
		
	}
	IEnumerator LaserAni (GameObject laser_mark)
	{
		// Waits just past the 0.3 s snap tween.
		yield return new WaitForSeconds (0.31f);
		SoundController._SC.PlayLaserSound ();
		
		moving_tool.GetComponent<Animation> ().PlayQueued ("Laser");
		
		// 29 steps of 0.035 add 1.015 to fillAmount over about 2.9 s; Image clamps the value at 1.
		for (int i = 0; i < 29; i++) {
			laser_mark.GetComponent<UnityEngine.UI.Image> ().fillAmount =  laser_mark.GetComponent<UnityEngine.UI.Image> ().fillAmount + 0.035f;
			yield return new WaitForSeconds(0.1f);
		}
		SoundController._SC.StopLaserSound ();
		yield return new WaitForSeconds(0.5f);
		_Manager.PlayFinishParticles(laser_mark);

		// The tool is reparented before the local MoveTo, so (0,22) is a position in the tray.
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0,22f,0),"time",0.35,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.RotateTo (gameObject,iTween.Hash("z",0,"time",0.35,"islocal",true,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.36f);
		gameObject.GetComponent<UnityEngine.UI.Image>().enabled =true;
		moving_tool.SetActive (false);


		yield return new WaitForSeconds(0.25f);
		_Manager.ToolMoveOut();


	}
}
