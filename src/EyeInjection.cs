/*
 * Drives a syringe tool that is dragged onto a "BoilParent" target, docks there, and plays an
 * injection when clicked. Three overlaid sprites cross-fade to show the plunger going in. Then the
 * boil shrinks away, the pearl grows in, and the syringe returns to the tray and asks ToolsManager
 * for the next tool. The tags of this object and its child act as stage flags. An untagged object
 * with a tagged child means docked and ready to click. Once both are untagged, the sequence has
 * run.
 */
using UnityEngine;
using System.Collections;

public class EyeInjection : MonoBehaviour {

	public Vector3 returnPosition;

	private GameObject bottom_tray;
	private GameObject moving_tool;
	private SpriteRenderer tray_img;
	public GameObject pearl,piston;
	private ToolsManager _toolManager;

	public GameObject hint;
	public GameObject injection_1, injection_2, injection_3;
	GameObject boil;

	void Start()
	{
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent<SpriteRenderer>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		_toolManager = FindObjectOfType<ToolsManager>();
		// A zero time tween makes injection_2 and injection_3 invisible at start, so only
		// injection_1 shows until the animation cross-fades them.
		iTween.FadeTo(injection_2, iTween.Hash("alpha",0,"time",0,"islocal",true));
		iTween.FadeTo(injection_3, iTween.Hash("alpha",0,"time",0,"islocal",true));
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// The whole syringe is reparented to the boil, not only the child, so its local offset
		// (0.9, 1.65) and 120° turn are relative to the target.
		if(collider.name == "BoilParent")
		{
			collider.enabled = false;
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(0.9f,1.65f,0),"time",0.1,"islocal",true));
			iTween.RotateTo(gameObject, iTween.Hash("z",120, "time",0.5f,"islocal",true));
			moving_tool.tag = "MoveToolTag";
			// The boil is the target's first child; InjectionAnimation_E later scales it to zero.
			boil = collider.transform.GetChild(0).gameObject;
			hint.SetActive(false);
		}
	}

	/// <summary>
	/// Fires only after docking, while the child is still tagged; the coroutine untags the child at
	/// once, so further clicks do nothing.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if(moving_tool.tag != "Untagged")
		{
			if(gameObject.tag == "Untagged")
			{
				StartCoroutine(InjectionAnimation_E());
			}
		}
	}

	IEnumerator InjectionAnimation_E()
	{
		SoundController._SC.PlayInjectionInsertSound();
		moving_tool.tag = "Untagged";
		iTween.FadeTo(injection_1, iTween.Hash("alpha",0,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.FadeTo(injection_2, iTween.Hash("alpha",1,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		// Waits 0.51 s, just past each 0.5 s fade, so the next cross-fade starts after the
		// previous one finishes.
		yield return new WaitForSeconds(0.51f);
		iTween.FadeTo(injection_2, iTween.Hash("alpha",0,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.FadeTo(injection_3, iTween.Hash("alpha",1,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.51f);
		iTween.ScaleTo(boil, iTween.Hash("scale",Vector3.zero,"time",1,"islocal",true,"easetype",iTween.EaseType.linear));
		// The pearl's 1.2 s delay lines up with the 1 s boil shrink finishing and with
		// InjectionBack being invoked at 1.2 s.
		iTween.ScaleTo(pearl, iTween.Hash("scale",Vector3.one,"time",0.3f,"islocal",true,"delay",1.2f, "easetype",iTween.EaseType.easeOutBack));
		Invoke("InjectionBack",1.2f);
	}
	
	void InjectionBack()
	{
		// Back under the tray before tweening, so returnPosition is read in the tray's local
		// space.
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(gameObject, iTween.Hash("position",returnPosition,"time",0.3,"islocal",true, "easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject, iTween.Hash("z",0, "time",0.3f, "easetype",iTween.EaseType.linear));
		Invoke("ChangeImages",0.23f);
		_toolManager.PlayFinishParticles(GameObject.Find("BoilParent"),Vector3.zero);
		// The next tool is requested 0.5 s after the return starts, while the 0.3 s tweens are
		// already done.
		_toolManager.Invoke("ToolOut",0.5f);
	}

	bool canMove;
	void OnMouseDown()
	{
		if(gameObject.tag != "Untagged")
		{
			this.gameObject.transform.localScale = Vector3.one;
			canMove = true;
			tray_img.enabled =false;
			moving_tool.SetActive(true);
			// Enlarges the child by RESIZE_DIFF while it is held; ChangeImages restores unit
			// scale.
			moving_tool.transform.localScale = new Vector3(1 + MyConstants.RESIZE_DIFF, 1 + MyConstants.RESIZE_DIFF);
			canMove = true;
			hint.SetActive(true);
			GetComponent<Collider2D>().enabled = true;
		} 
	}

	void OnMouseDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			if(canMove)
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
	}

	void OnMouseUp()
	{
		if(gameObject.tag != "Untagged")
		{
			iTween.MoveTo(gameObject, iTween.Hash("position",returnPosition,"time",0.25,"islocal",true));
			Invoke("ChangeImages",0.23f);
			hint.SetActive(false);
			GetComponent<Collider2D>().enabled = false;
			canMove = false;
		}
	}

	void ChangeImages()
	{
		tray_img.enabled =true;
		// The child is deactivated here rather than having its sprite hidden as in OnMouseDown,
		// which activates it again.
		moving_tool.SetActive(false);
		moving_tool.transform.localScale = Vector3.one;
		GetComponent<Collider2D>().enabled = true;
		canMove = true;
	}
}
