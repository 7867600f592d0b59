/*
 * Handles a drag-and-drop dropper tool whose sprite swaps between a tray image and a child "moving
 * tool" image. Pressing shows the child and the hints, dragging follows the pointer, and releasing
 * tweens back to returnPosition. Touching a pearl in the "Eye" scene, or a "DropperColliderTag"
 * object in "BloodCount" or "Throat", hands the child over to that target. The tag "Untagged"
 * works as a lock: once it is set, the mouse handlers do nothing.
 */
using UnityEngine;

public class Dropper : MonoBehaviour {

	void Start()
	{
		bottom_tray = gameObject.transform.parent.gameObject;
		// The SpriteRenderer on this object is the tray image that OnMouseDown hides and
		// ChangeImages shows again.
		tray_img = gameObject.GetComponent<SpriteRenderer>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		// The child's collider stays off until the tool is picked up, so it only takes part in
		// contacts while it is being held.
		moving_tool.GetComponent<Collider2D>().enabled = false;
	}

	/// <summary>
	/// Local position the tool returns to when released, and where it snaps when it hands the child
	/// over.
	/// </summary>
	public Vector3 returnPosition;

	private GameObject bottom_tray;
	private GameObject moving_tool;
	private SpriteRenderer tray_img;
	public GameObject[] hints;
	public GameObject dropper_obj;

	bool canMove;

	/// <summary>
	/// Both branches reparent the child to the target and tween it to a fixed local offset, (0.5,
	/// 1.5) for the pearl or (0.55, 1.5) otherwise. They tag it "MoveToolTag" and untag and reset
	/// this object so it can't be dragged again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "pearl" && Application.loadedLevelName == "Eye")
		{
			gameObject.tag = "Untagged";
			collider.enabled =false;
			moving_tool.transform.parent = collider.transform;
			iTween.MoveTo(moving_tool, iTween.Hash("position",new Vector3(0.5f,1.5f,0),"time",0.05f,"islocal",true));
			moving_tool.tag = "MoveToolTag";
			gameObject.transform.localPosition= returnPosition;
			hints[0].SetActive(false);
	
		}

		else if(collider.tag == "DropperColliderTag")
		{

			if(Application.loadedLevelName == "BloodCount" || Application.loadedLevelName == "Throat")
			{
				gameObject.tag = "Untagged";
				collider.enabled =false;
				moving_tool.transform.parent = collider.transform;
				iTween.MoveTo(moving_tool, iTween.Hash("position",new Vector3(0.55f,1.5f,0),"time",0.05f,"islocal",true));
				moving_tool.tag = "MoveToolTag";
				gameObject.transform.localPosition= returnPosition;
				// Hides the target's second child sprite and records its first child in
				// dropper_obj.
				collider.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				dropper_obj = collider.transform.GetChild(0).gameObject;
				GetComponent<Collider2D>().enabled = true;
				// OnMouseUp skips the untagged tool, so the hints are hidden here.
				for(int i=0;i<hints.Length;i++)
				{
					hints[i].SetActive(false);
				}
	
			}
		}
	}

	void OnMouseDown()
	{
		if(gameObject.tag != "Untagged")
		{
			// The object is set to unit scale before the child is enlarged.
			this.gameObject.transform.localScale = Vector3.one;
			tray_img.enabled =false;
			moving_tool.GetComponent<SpriteRenderer>().enabled = true;
			moving_tool.GetComponent<Collider2D>().enabled = true;
			if(Application.loadedLevelName != "BloodCount")
			{
				// Scaled by 1 + RESIZE_DIFF in every scene but "BloodCount"; ChangeImages undoes
				// this under the same condition.
				moving_tool.transform.localScale = new Vector3(1 + MyConstants.RESIZE_DIFF,1 + MyConstants.RESIZE_DIFF);
			}
			canMove = true;
			for(int i=0;i<hints.Length;i++)
			{
				hints[i].SetActive(true);
			}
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
			// 0.23 s is just short of the 0.25 s return tween, so the images swap back before the
			// tool arrives.
			Invoke("ChangeImages",0.23f);
			for(int i=0;i<hints.Length;i++)
			{
				hints[i].SetActive(false);
			}
			moving_tool.GetComponent<Collider2D>().enabled = false;
			// Disabled so nothing is triggered on the way back; ChangeImages turns it on again.
			GetComponent<Collider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Undoes OnMouseDown once the tool is home: tray image on, child image off, the scale reset
	/// outside "BloodCount", and this collider re-enabled.
	/// </summary>
	void ChangeImages()
	{
		tray_img.enabled =true;
		moving_tool.GetComponent<SpriteRenderer>().enabled = false;
		if(Application.loadedLevelName != "BloodCount")
		{
			moving_tool.transform.localScale = Vector3.one;
		}
		GetComponent<Collider2D>().enabled = true;
	}
}
