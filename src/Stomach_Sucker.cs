/*
 * Runs the sucker tool's sequence once it reaches a target named SuckerCollider. It reparents onto
 * the target, shrinks the target's liquid child and plays two bulge animations with sound. It then
 * returns to its tray and calls ToolsManager.ToolOut. Start caches the tray (parent) and the
 * dragged tool (first child), which SuckerBack later needs. Control runs OnTriggerEnter2D →
 * BulgeAnimation → SuckerBack.
 */
using UnityEngine;
using System.Collections;

public class Stomach_Sucker : MonoBehaviour 
{
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private ToolsManager _toolsManager;
	public GameObject bulge;
	public GameObject bulge2;
	private GameObject liquid;
	void Start ()
	{
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsManager = FindObjectOfType<ToolsManager> ();
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		if(collider.name == "SuckerCollider")
		{
			// Clearing the tag and disabling the target's collider keep this target from starting
			// the sequence again.
			gameObject.tag = "Untagged";
			collider.enabled = false;
			// Reparenting makes the local move to (0.38, -1) relative to the target.
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo(gameObject , iTween.Hash("position" , new Vector3(0.38f , -1f , 0) , "time" , 0.25f , "islocal" , true));
			gameObject.GetComponent<TweenRotation>().enabled =true;
			// The target needs at least two children: child 0 is the liquid, and child 1 is hidden
			// once sucking starts.
			liquid = collider.transform.GetChild(0).gameObject;
			// The liquid starts shrinking 0.5 s in and is empty at 2.5 s, near the 2.3 s point
			// where BulgeAnimation plays the finish particles.
			iTween.ScaleTo(liquid , iTween.Hash("scale" , Vector3.zero , "time" , 2 , "islocal" , true , "easetype" ,iTween.EaseType.linear , "delay" , 0.5f));
			StartCoroutine(BulgeAnimation());
			collider.transform.GetChild(1).gameObject.SetActive(false);
		}
	}
	
	private IEnumerator BulgeAnimation() 
	{
		// Waits 0.3+0.4+0.7+0.4+0.5 = 2.3 s before the finish particles, then 0.5 s more before
		// SuckerBack starts, at 2.8 s.
		SoundController._SC.PlaySuckSound();
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(bulge , iTween.Hash("scale" , Vector3.one , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds(0.4f);
		// The bulge slides to local y -2 over 1 s, while bulge2 starts growing 0.7 s later, so the
		// two overlap.
		iTween.MoveTo(bulge , iTween.Hash("y"  , -2, "time" , 1, "islocal" , true));
		yield return new WaitForSeconds(0.7f);
		iTween.ScaleTo(bulge2 , iTween.Hash("scale" , Vector3.one , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds(0.4f);
		iTween.MoveTo(bulge2 , iTween.Hash("y"  , -2, "time" , 1, "islocal" , true));
		yield return new WaitForSeconds(0.5f);
		// The liquid's parent is the target the sucker touched, so the particles play there.
		_toolsManager.PlayFinishParticles(liquid.transform.parent.gameObject , new Vector3(0.1f , 0.5f , 0));
		gameObject.GetComponent<TweenRotation>().enabled =false;
		SoundController._SC.stopSuckSound();
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(SuckerBack());
	}
	
	private IEnumerator SuckerBack() 
	{
		// Reparenting to the tray first makes the local target (0, 1, 0) relative to the tray.
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(gameObject , iTween.Hash("position" , new Vector3(0f , 1f , 0) , "time" , 0.25f , "islocal" , true));
		yield return new WaitForSeconds(0.23f);
		// The tray sprite returns and the dragged child hides at 0.23 s, just before the 0.25 s
		// move ends.
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		moving_tool.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		_toolsManager.ToolOut ();
	}
}
