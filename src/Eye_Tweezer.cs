/*
 * Lets the player drag a tweezer sprite out of its tray and, when it touches the object named
 * TweezerCollider, attach it there, swap the tissue sprites and slide it away before telling
 * ToolsManager the step is over. Every mouse handler is gated on the object's tag, so once the
 * collision untags it, later presses, drags and releases do nothing. A release tweens the tool
 * back to returnPosition, and after a short Invoke delay ChangeImages restores the tray sprite.
 * OnMouseDown cancels that pending Invoke.
 */
using UnityEngine;
using System.Collections;

public class Eye_Tweezer : MonoBehaviour {

	public Vector3 returnPosition;

	GameObject bottom_tray;
	GameObject moving_tool ;

	SpriteRenderer tray_img;


	public GameObject tweezer_closed;

	public GameObject hint;

	public SpriteRenderer tissue1,tissue2;

	ToolsManager _toolManager;

	bool canMove;
	
	void Start () {
		bottom_tray =  gameObject.transform.parent.gameObject;
		tray_img =  gameObject.GetComponent<SpriteRenderer> ();
		// The first child is the image shown while the tool is held; ChangeImages hides it again.
		moving_tool =  gameObject.transform.GetChild (0).gameObject;

		_toolManager = FindObjectOfType<ToolsManager >();
	}

	void OnTriggerEnter2D (Collider2D collider) 
	{
		if (collider.name == "TweezerCollider") {
			print ("Tweezer Collision");
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.tag = "Untagged";
			// The tool is reparented first so that the local MoveTo position below is measured
			// from the collider.
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(-0.04f,-1.2f,0),"time",0.1,"islocal",true));
			tissue1.enabled = false;
			tissue2.enabled = true;

			moving_tool.transform.GetComponent<SpriteRenderer> ().enabled = false;
			tweezer_closed.SetActive (true);
			collider.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			// OnMouseUp skips the untagged tool, so the hint is hidden here.
			hint.SetActive (false);
			SoundController._SC.PlayBoneCollision ();
			StartCoroutine (TweezerAnimation2 ());

		}
		
	}

	IEnumerator TweezerAnimation2 ()
	{
		yield return new WaitForSeconds (0.2f);
		// tissue2 becomes a child of the tweezer, so it travels with the tool in the slide that
		// follows.
		tissue2.transform.parent = this.gameObject.transform;
		yield return new WaitForSeconds (0.2f);
		// Local x 8 is measured in the collider's space, because the tool is still its child.
		iTween.MoveTo (gameObject,iTween.Hash("x",8,"time",0.5f,"islocal",true,"easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds (0.2f);
		// ToolOut runs 0.2 s after the slide starts, while the 0.5 s move is still running.
		_toolManager.ToolOut();
	}


	void OnMouseDown() {
		if(gameObject.tag != "Untagged")
		{
			// A pick within the return delay cancels the pending swap, which would hide the tool.
			CancelInvoke ("ChangeImages");
			gameObject.transform.localScale = Vector3.one;
			canMove = true;
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			iTween.RotateTo(moving_tool,iTween.Hash("z",0,"time",0.25,"islocal",true));
			moving_tool.transform.localScale = new Vector3(1f+MyConstants.RESIZE_DIFF,1f+MyConstants.RESIZE_DIFF);
			hint.SetActive (true);
		}
	}
	
	void OnMouseDrag() {
		if(gameObject.tag != "Untagged")
		{
			// The z of 10 is the distance from the camera used in the screen-to-world conversion.
			gameObject.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
	}
	
	void OnMouseUp() {
		if(gameObject.tag != "Untagged")
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.25,"islocal",true));
			iTween.RotateTo(moving_tool,iTween.Hash("z",-108,"time",0.25,"islocal",true));
			hint.SetActive (false);
			// The 0.23 s delay is just under the 0.25 s return tween, so the tray image reappears
			// as the tool arrives.
			Invoke ("ChangeImages" , 0.23f);
			
		}
	}

	void ChangeImages ()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
		moving_tool.transform.localScale =Vector3.one;
	}
}
