/*
 * Drag handler for a tray tool. BeginDrag, Drag and EndDrag are public so they can be wired to UI
 * events. BeginDrag swaps the tray image for the moving child, shows the manager's hints for the
 * current tool and enables the collider so the tool scripts' trigger checks can fire. EndDrag
 * disables the collider, tweens the tool back to returnPosition and restores the images after 0.26
 * s.
 */
using UnityEngine;

public class FSurgery_ToolMove1 : MonoBehaviour {

	UnityEngine.UI.Image tray_img;
	GameObject moving_tool;

	GameObject bottom_tray;
	public Vector3 returnPosition;

	FE_FSurgery_Manager _Manager;

	public bool isLastTool;
	
	bool canMove;

	void Start () {
		
		// Each instance starts the background music in its own Start.
		SoundController._SC.PlayBgMusic ();

		tray_img = gameObject.GetComponent<UnityEngine.UI.Image> ();
		moving_tool =  gameObject.transform.GetChild (0).gameObject;

		_Manager =  FindObjectOfType<FE_FSurgery_Manager> ();

		bottom_tray = gameObject.transform.parent.gameObject;

	}

	public void BeginDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			gameObject.transform.localScale = Vector3.one;
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			_Manager.ShowHints();
			GetComponent<Collider2D>().enabled = true;
			canMove=true;
		}
	}
	
	public void Drag()
	{
		// canMove keeps Drag and EndDrag inactive unless BeginDrag ran on this tool.
		if(gameObject.tag != "Untagged" && canMove)
		{
			gameObject.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
	}
	
	public void EndDrag()
	{
		if(gameObject.tag != "Untagged" && canMove)
		{
			GetComponent<Collider2D>().enabled = false;
			canMove =false;
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.25,"islocal",true));
			// The 0.26 s delay comes just after the 0.25 s return tween ends.
			Invoke ("ChangeImages" , 0.26f);
			
			_Manager.DisbaleHints();

		}
	}
	
	void ChangeImages ()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
