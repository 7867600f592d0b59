/*
 * Attached to each forceps half; the object's own name decides which collider it accepts. The top
 * half sets Forceps.hasTopCollided and docks. The bottom half untags the parent tray, docks and
 * starts ForcepAnimation, which spreads both halves, cross-fades the normal eye into the stretched
 * one, pops four problem objects and calls ToolsManager.ToolOut. Each half disables its own
 * collider and the target's, so it docks only once.
 */
using UnityEngine;
using System.Collections;

public class ForcepCollision : MonoBehaviour {

	GameObject tray_forcep;

	public GameObject f_top,f_bottom;

	Forceps _forcep;

	public SpriteRenderer eye_strech,normal_eye;

	public GameObject[] problems;

	ToolsManager _toolManager;

	void Start () {
		tray_forcep = gameObject.transform.parent.gameObject;
		_forcep = FindObjectOfType<Forceps> ();
		_toolManager = FindObjectOfType<ToolsManager >();
	}
	
	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (gameObject.name == "forcep_top" && collider.name == "ForcepColl_top") {
			_forcep.hasTopCollided = true;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent =collider.transform;
			// Parenting first makes (0,2.1) relative to the collider. The top half sits 2.1 above
			// it and the bottom half 2.1 below.
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0.0f,2.1f,0),"time",0.25,"islocal",true));
			gameObject.transform.localScale = new Vector3(0.85f,0.85f,0.85f);
			collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			SoundController._SC.PlayCollisionSound();
		} 

		else if(gameObject.name == "forcep_bottom" && collider.name == "ForcepColl_bottom")
		{
			tray_forcep.tag = "Untagged";
			// The untagged tray skips Forceps.OnMouseUp, so the hint is hidden here.
			_forcep.hint_bottom.SetActive(false);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent =collider.transform;
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(0.0f,-2.1f,0),"time",0.25,"islocal",true));
			// Sorting order -1 draws the bottom half behind sprites left at the default order 0.
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -1;
			SoundController._SC.PlayCollisionSound();
			StartCoroutine(ForcepAnimation());
			gameObject.transform.localScale = new Vector3(0.85f,0.85f,0.85f);
			collider.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		
		}
		
	}

	IEnumerator ForcepAnimation ()
	{
		yield return new WaitForSeconds(1.0f);
		SoundController._SC.PlayPopupWooshSound();
		iTween.MoveTo (f_top,iTween.Hash("position",new Vector3(0.0f,3,0),"time",0.5f,"islocal",true,"easetype", iTween.EaseType.linear));
		iTween.MoveTo (f_bottom,iTween.Hash("position",new Vector3(0.0f,-3,0),"time",0.5f,"islocal",true,"easetype", iTween.EaseType.linear));

		iTween.ScaleTo (normal_eye.gameObject,iTween.Hash("y",1.5f,"time",0.5f,"islocal",true,"easetype", iTween.EaseType.linear));
		iTween.ScaleTo (eye_strech.gameObject,iTween.Hash("y",1.0f,"time",0.5f,"islocal",true,"easetype", iTween.EaseType.linear));

		Color normal_color = normal_eye.color;
		Color strech_color = eye_strech.color;
		// Ten steps of 0.1 at 0.05 s take 0.5 s, matching the 0.5 s spread and scale tweens.
		for (int i =0;i<10;i++)
		{
			normal_color.a-=0.1f;
			strech_color.a+=0.1f;
			normal_eye.color = normal_color;
			eye_strech.color = strech_color;
			yield return new WaitForSeconds(0.05f);

		}

		Color tissue_color = problems[4].GetComponent<SpriteRenderer>().color;
		// problems[4] gains 0.25 alpha per step, 1 in total over four steps, while problems[0] to
		// [3] pop to full scale. problems therefore needs at least five entries.
		for (int i =0;i<4;i++)
		{
			tissue_color.a+=0.25f;
			problems[4].GetComponent<SpriteRenderer>().color = tissue_color;
			iTween.ScaleTo (problems[(i)],iTween.Hash("scale",Vector3.one,"time",0.3f,"islocal",true,"easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.5f);
		// Runs 0.5 s after the last pop.
		_toolManager.ToolOut();
		SoundController._SC.particlesEffect();
	}

}
