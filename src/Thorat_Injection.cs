/*
 * Lets the player drag an injection out of its tray slot. Pressing hides the tray image and shows
 * the needle child, dragging follows the pointer, and releasing tweens back to returnPosition and
 * restores the tray image after 0.23 s. When the dragged injection touches an InjectionColliderTag
 * target, the needle is handed to that target and posed by the target's name. The slot is then
 * untagged, so all three mouse handlers stop acting. inj_obj is set here for Thorat_InjectionClick
 * to shrink.
 */
using UnityEngine;

public class Thorat_Injection : MonoBehaviour 
{
	public Vector3 returnPosition;
	private GameObject bottom_tray;
	private GameObject moving_tool;
	private SpriteRenderer tray_img;
	public GameObject inj_obj;
	public GameObject[] hints;
	public GameObject piston;
	private bool canMove;
	void Start () 
	{
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent<SpriteRenderer>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		// OnMouseDown needs a collider, so keeping the needle's collider off stops it taking
		// clicks until it is parked on a target.
		moving_tool.GetComponent<BoxCollider2D>().enabled =false;
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "InjectionColliderTag")
		{
			collider.enabled =false;
			gameObject.tag ="Untagged";
			// Reparenting the needle to the target keeps it there while the slot itself snaps
			// back.
			moving_tool.transform.parent = collider.transform;
			// Child 0 of the target becomes inj_obj, the object Thorat_InjectionClick later
			// shrinks.
			inj_obj = collider.transform.GetChild(0).gameObject;
			moving_tool.GetComponent<BoxCollider2D>().enabled = true;
			moving_tool.tag ="MoveToolTag";
			// The slot jumps straight to returnPosition with no tween, because the drag is over.
			gameObject.transform.localPosition = returnPosition;
			// A target named 1 gets the local offset (0.7, -2.25) and a -13° tilt; any other
			// target gets (-1, -2) and -60°.
			if (collider.name == "1")
			{
				iTween.MoveTo(moving_tool , iTween.Hash("position" , new Vector3(0.7f , -2.25f , 0) , "time" , 0.1 , "islocal" , true));
				iTween.RotateTo(moving_tool , iTween.Hash("z" , -13 , "time" , 0.1f));
			}
			else 
			{
				iTween.MoveTo(moving_tool , iTween.Hash("position" , new Vector3(-1f , -2f , 0) , "time" , 0.1 , "islocal" , true));
				iTween.RotateTo(moving_tool , iTween.Hash("z" , -60 , "time" , 0.1f));
			}
			
			// Child 1 of the target is hidden, so the target needs at least two children.
			collider.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			// OnMouseUp skips the untagged tool, so the hints are hidden here.
			for(int i=0; i< hints.Length ; i++)
			{
				hints[i].SetActive(false);
			}
		}
	}
	
	void OnMouseDown () 
	{
		if(gameObject.tag != "Untagged")
		{
			gameObject.transform.localScale = Vector3.one;
			tray_img.enabled = false;
			moving_tool.SetActive(true);
			if(Application.loadedLevelName !="BloodCount")
			{
				// Outside BloodCount the needle is enlarged by RESIZE_DIFF on x and y; the
				// two-argument Vector3 sets z to 0.
				moving_tool.transform.localScale = new Vector3(1f  + MyConstants.RESIZE_DIFF , 1f  + MyConstants.RESIZE_DIFF ); 
			}
			canMove = true;
			for(int i=0; i< hints.Length ; i++)
			{
				hints[i].SetActive(true);
			}
			// The slot's collider is re-enabled so the dragged slot can still hit targets.
			GetComponent<Collider2D>().enabled =true;
		}
	}
	
	void OnMouseDrag()
	{
		if(gameObject.tag != "Untagged" && canMove) 
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , 10));
		}
	}
	
	void OnMouseUp()
	{
		if(gameObject.tag != "Untagged") 
		{
			iTween.MoveTo(gameObject , iTween.Hash("position" , returnPosition , "time" , 0.25 , "islocal" , true));
			// 0.23 s is just under the 0.25 s return tween, so the images swap as the slot lands.
			Invoke("ChangeImages" , 0.23f);
			for(int i=0; i< hints.Length ; i++)
			{
				hints[i].SetActive(false);
			}
			moving_tool.GetComponent<BoxCollider2D>().enabled = false;
			// Both colliders stay off until ChangeImages re-enables the slot's collider, so
			// nothing can be grabbed mid-return.
			GetComponent<Collider2D>().enabled =false;
		}
	}
	
	private void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive(false);
		GetComponent<Collider2D>().enabled =true;
		if(Application.loadedLevelName !="BloodCount")
		{
			// Undoes the RESIZE_DIFF enlargement applied in OnMouseDown.
			moving_tool.transform.localScale = Vector3.one;
		}
	}
}
