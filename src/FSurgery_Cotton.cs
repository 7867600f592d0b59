/*
 * Rubs the CottonCollider image in, raising its alpha by 0.1 on each separate trigger entry. Once
 * the alpha reaches 1, it disables that collider, untags itself, plays finish particles and runs
 * CottonBack. CottonBack fades the image, returns the tool to the tray and asks the manager for
 * the next tool.
 */
using UnityEngine;
using System.Collections;

public class FSurgery_Cotton : MonoBehaviour {
	
	UnityEngine.UI.Image medicine;

	Color medicine_color;

	GameObject bottom_tray;

	FE_FSurgery_Manager _Manager;

	public GameObject fireman_zoom;

	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		_Manager = FindObjectOfType<FE_FSurgery_Manager> ();
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "CottonCollider") {
			print ("Cotton Collision");
			medicine = collider.GetComponent<UnityEngine.UI.Image> ();
			medicine_color = medicine.color;

			// Alpha is never below 0, so every entry passes this check. Each rub counts only when
			// the tool leaves the collider and enters it again.
			if(medicine_color.a >= 0)
			{
				SoundController._SC.PlayCottonBudrubbingSound();
				medicine_color.a+=0.1f;
				medicine.color = medicine_color;

				
				if(medicine_color.a >= 1)
				{
					collider.enabled = false;
					gameObject.tag = "Untagged";
					_Manager.PlayFinishParticles(collider.gameObject);
					StartCoroutine(CottonBack());

					collider.transform.GetChild(0).gameObject.SetActive(false);
				}
			}

		}
		
	}


	IEnumerator CottonBack ()
	{
		yield return new WaitForSeconds (1.0f);
		// The medicine image fades to 0 over 1.5 s while the tool moves back to local (0,30).
		medicine.CrossFadeAlpha(0,1.5f,false);
		iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0,30f,0),"time",0.35,"islocal",true,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.36f);
		gameObject.GetComponent<UnityEngine.UI.Image>().enabled =true;
		gameObject.transform.GetChild(0).gameObject.SetActive (false);

		yield return new WaitForSeconds(0.25f);
		_Manager.ToolMoveOut();
		// fireman_zoom is activated right after ToolMoveOut starts the tray swap.
		fireman_zoom.SetActive (true);
	}
}
