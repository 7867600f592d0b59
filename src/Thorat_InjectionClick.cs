/*
 * Plays the injection when the needle is clicked. It cross-fades through three injection images,
 * shrinks the object Thorat_Injection stored in inj_obj, plays finish particles and returns the
 * needle to the tray. After the second injection it calls ToolsManager.ToolOut. Otherwise it
 * re-tags the tray for another use and resets the images. A click only counts while the object is
 * tagged, and the object then untags itself, so a second click can't restart the sequence.
 */
using UnityEngine;
using System.Collections;

public class Thorat_InjectionClick : MonoBehaviour  
{
	private int current_collision;
	private Thorat_Injection _injection;
	private SpriteRenderer tray_injection;
	private ToolsManager _toolsManager;
	public GameObject piston;
	public GameObject injection_1;
	public GameObject injection_2;
	public GameObject injection_3;
	
	void Start () 
	{
		_injection = FindObjectOfType<Thorat_Injection>();
		tray_injection = gameObject.transform.parent.GetComponent<SpriteRenderer>();
		_toolsManager = FindObjectOfType<ToolsManager>();
		// Images 2 and 3 start fully transparent, so only image 1 shows.
		iTween.FadeTo(injection_2 , iTween.Hash("alpha" , 0 ,  "time" , 0 , "islocal" , true));
		iTween.FadeTo(injection_3 , iTween.Hash("alpha" , 0 ,  "time" , 0 , "islocal" , true));
	}
	
	void OnMouseDown()
	{
		if(gameObject.tag !="Untagged")
		{
			gameObject.tag = "Untagged";
			StartCoroutine(Inject());
		}
	}
	
	private IEnumerator Inject () 
	{
		// The count persists across uses and decides in InjectionBack whether the tool is
		// finished.
		current_collision ++;
		// The target is read into a local at the start, so the rest of the sequence keeps acting
		// on it.
		GameObject obj = _injection.inj_obj;
		SoundController._SC.PlayInjectionInsertSound();
		yield return new WaitForSeconds(0.1f);
		// Timeline: the 1→2 fade starts at 0.1 s, the 2→3 fade at 0.61 s, and the shrink at 0.91
		// s, while the second fade is still running.
		iTween.FadeTo(injection_1 , iTween.Hash("alpha" , 0 , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		iTween.FadeTo(injection_2 , iTween.Hash("alpha" , 1 , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds(0.51f);
		iTween.FadeTo(injection_2 , iTween.Hash("alpha" , 0 , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		iTween.FadeTo(injection_3 , iTween.Hash("alpha" , 1 , "time" , 0.5f , "islocal" , true , "easetype" , iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(obj , iTween.Hash("scale" , new Vector3(0f , 0f , 0) , "time" , 0.5f , "islocal" , true ,"easetype" , iTween.EaseType.linear));
		// The particles are given the target's parent with a zero offset.
		_toolsManager.PlayFinishParticles(obj.transform.parent.gameObject , Vector3.zero);
		StartCoroutine(InjectionBack());
	}
	
	private IEnumerator InjectionBack() 
	{
		yield return new WaitForSeconds(1f);
		// Reparenting to the tray's transform lets the zero local position and rotation put the
		// needle back in its slot.
		gameObject.transform.parent = tray_injection.transform;
		iTween.MoveTo(gameObject , iTween.Hash("position" , Vector3.zero , "time" , 0.25f , "islocal" , true));
		iTween.RotateTo(gameObject , iTween.Hash("z" , 0 , "time" , 0.25f , "islocal" , true));
		yield return new WaitForSeconds(0.25f);
		tray_injection.enabled = true;
		// current_collision is never reset, so the first return readies the tray again and the
		// second calls ToolOut.
		if(current_collision == 2)
		{
			_toolsManager.ToolOut ();
		}
		else
		{
			// Re-tagging the tray lets Thorat_Injection accept the next press on it.
			tray_injection.tag = "MoveToolTag";
			iTween.FadeTo(injection_1 , iTween.Hash("alpha" , 1 , "time" , 0 , "islocal" , true));
			iTween.FadeTo(injection_2 , iTween.Hash("alpha" , 0 ,  "time" , 0 , "islocal" , true));
			iTween.FadeTo(injection_3 , iTween.Hash("alpha" , 0 ,  "time" , 0 , "islocal" , true));
		}
		// The needle hides in both cases; only the tray sprite stays visible.
		gameObject.SetActive(false);
	}
}
