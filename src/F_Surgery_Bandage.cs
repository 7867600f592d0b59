/*
 * Final tool step. On BandageCollider, the tool untags itself and attaches to the collider.
 * BandageAni then slides it across while filling the bandage image in ten 0.1 steps, pops the
 * bandage, returns the tool to the tray and calls GameplayEnd instead of ToolMoveOut.
 */
using UnityEngine;
using System.Collections;

public class F_Surgery_Bandage : MonoBehaviour {

	GameObject bottom_tray;

	GameObject moving_tool;

	FE_FSurgery_Manager _Manager;

	public UnityEngine.UI.Image bandage;

	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;

		_Manager = FindObjectOfType<FE_FSurgery_Manager>();

		moving_tool = gameObject.transform.GetChild (0).gameObject;
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "BandageCollider") {
			print ("Bandage Collision");
			gameObject.tag = "Untagged";	
			gameObject.transform.parent = collider.transform;	
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(-40,40,0),"time",0.5f,"islocal",true));
	
			collider.GetComponent<BoxCollider2D>().enabled = false;
			collider.transform.GetChild(1).gameObject.SetActive(false);
			
			StartCoroutine(BandageAni());
			
			
		}
		
	}
	
	
	IEnumerator BandageAni ()
	{
		// Waits out the 0.5 s snap to (-40,40).
		yield return new WaitForSeconds (1);
		
		// The 1.2 s slide to x 155 overlaps the ten 0.1 s fill steps, which end after about 1 s.
		iTween.MoveTo(gameObject,iTween.Hash("x",155,"time",1.2f,"islocal",true,"easetype", iTween.EaseType.linear));
		
		
		for (int i = 0; i < 10; i++)
		{
			bandage.fillAmount+=0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		SoundController._SC.PlayBandageSound ();
		
		// Pop is started by name on the manager, so it runs on the manager rather than on this
		// object.
		_Manager.StartCoroutine ("Pop",bandage.gameObject);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0.0f,45f,0),"time",0.35f,"islocal",true,"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.36f);
		gameObject.GetComponent<UnityEngine.UI.Image>().enabled =true;
		// The moving child's image is hidden; the child itself stays active.
		gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().enabled =false;
		_Manager.PlayFinishParticles(bandage.gameObject);
		yield return new WaitForSeconds(0.5f);
		_Manager.GameplayEnd ();
	}
}
