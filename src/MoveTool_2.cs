/*
 * A drag-and-drop tool whose tray look is a UI Image rather than a sprite. Pressing the mouse
 * swaps in an enlarged held sprite, rotates the tool and shows the hints. Dragging follows the
 * mouse while canMove is set, and releasing tweens the tool back and schedules ChangeImages.
 * ToolBack, started by name, reparents the tool to its tray, returns it and always calls ToolOut.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MoveTool_2 : MonoBehaviour {

	public Vector3 returnPosition;
	public float begin_rot, end_rot;
	private GameObject bottom_tray, moving_tool;
	private Image tray_img;
	public GameObject [] hints;
	/// <summary>
	/// This is the held sprite's original scale, captured in Start so the pick-up enlargement can
	/// be undone.
	/// </summary>
	private Vector3 scale;
	private ToolsManager _toolManager;

	private bool canMove = false;
	

	// Use this for initialization
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent< Image >();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		scale = moving_tool.transform.localScale;
		_toolManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;

	}


	/// <summary>
	/// The handlers are public, so they can be called directly as well as through Unity's mouse
	/// messages.
	/// </summary>
	public void OnMouseDown () {

		if ( gameObject.tag != "Untagged" ) {

			//change the image
			
			tray_img.enabled = false;
			moving_tool.SetActive(true);

			// The two-argument Vector3 sets the z scale to 0 while the tool is held; ChangeImages
			// restores the stored scale.
			moving_tool.transform.localScale = new Vector3 ( scale.x + MyConstants.RESIZE_DIFF, scale.y + MyConstants.RESIZE_DIFF );
			
			//rotate it a bit when picked
			iTween.RotateTo ( gameObject, iTween.Hash ( "z", begin_rot, "time", .25, "islocal", true ) );

			// canMove only gates dragging here. The release handler checks the tag alone.
			canMove = true;

			for ( int i = 0; i < hints.Length; i++ ) {
				hints[i].SetActive(true);
			}

		}

	}
	
	public void OnMouseDrag () {

		if ( gameObject.tag != "Untagged" && canMove ) {
			//move the picked tool
			gameObject.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, 10.0f ) );
		}
	}
	
	public void OnMouseUp () {
		
		if ( gameObject.tag != "Untagged" ) {
			//return to original place
			iTween.MoveTo ( gameObject, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
			iTween.RotateTo ( gameObject, iTween.Hash ( "z", end_rot, "time", .25, "islocal", true ) );
			
			// The hints stay visible until ChangeImages runs 0.23 s after release.
			Invoke ("ChangeImages", 0.23f);
			
			
		}
	}
	
	/// <summary>
	/// Unlike MoveTool, this has no last-tool branch; it always ends with ToolOut.
	/// </summary>
	IEnumerator ToolBack ( float delay ) {
		yield return new WaitForSeconds(delay);
		
		//get back to original tray
		gameObject.transform.parent = bottom_tray.transform;
		//move back to original position
		iTween.MoveTo ( gameObject, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
		iTween.RotateTo ( gameObject, iTween.Hash ( "z", end_rot, "time", .25, "islocal", true ) );
		
		Invoke ("ChangeImages", 0.23f);
		
		yield return new WaitForSeconds(0.2f);

		_toolManager.ToolOut();
	}
	
	void ChangeImages () {
		tray_img.enabled = true;
		moving_tool.SetActive(false);


		moving_tool.transform.localScale = scale;


		// Hiding the hints here means that both a release and ToolBack clear them.
		for ( int i = 0; i < hints.Length; i++ ) {
			hints[i].SetActive(false);
		}
	}
}
