/*
 * Handles the glue step. Touching GlueCollider disables both colliders so the step fires once. The
 * tool untags itself, attaches to the collider and scales the glue object to full size after a 0.2
 * s delay. GlueBack pops the tool, returns it to the tray, restores its tray image, plays finish
 * particles at the stored collider and calls ToolMoveOut.
 */
using UnityEngine;
using System.Collections;

public class F_Surgery_Glue : MonoBehaviour {

	GameObject bottom_tray;

	GameObject moving_tool;

	FE_FSurgery_Manager _Manager;

	public GameObject glue;

	GameObject this_collider;

	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;

		moving_tool = gameObject.transform.GetChild(0).gameObject;

		_Manager = FindObjectOfType<FE_FSurgery_Manager>();
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "GlueCollider") {
			print ("Glue collision");
			// The collider is stored so GlueBack can place the particles on it after this call has
			// returned.
			this_collider = collider.gameObject;
			
			collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;

			gameObject.tag = "Untagged";	
			gameObject.transform.parent = collider.transform;	
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0,140,0),"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo (glue,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear,"delay",0.2f));
			collider.transform.GetChild(1).gameObject.SetActive(false);
			SoundController._SC.PlayMedicineSound ();
		
			StartCoroutine(GlueBack());


		}
		
	}
	
	IEnumerator GlueBack ()
	{
		// 0.6 s covers the 0.2 s delay plus the 0.3 s glue scale.
		yield return new WaitForSeconds (0.6f);
		_Manager.StartCoroutine ("Pop",gameObject);
		// 0.31 s lets the Pop grow and shrink (0.13 s, then 0.15 s) finish before the tool moves.
		yield return new WaitForSeconds(0.31f);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,0,0),"time",0.35f,"islocal",true,"easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds (0.36f);
		gameObject.GetComponent<UnityEngine.UI.Image>().enabled =true;
		gameObject.transform.GetChild(0).gameObject.SetActive (false);
		_Manager.PlayFinishParticles(this_collider);

		yield return new WaitForSeconds(0.25f);
		_Manager.ToolMoveOut();
	}
}
