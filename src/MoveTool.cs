/*
 * Drag-and-drop behaviour for one tray tool. Pressing the mouse hides the tray sprite, shows an
 * enlarged held sprite and the hints, disables this object's BoxCollider2D and enables the
 * movingCollider targets. Dragging makes the tool follow the mouse; releasing tweens it back to
 * returnPosition and turns off the hints and targets. ChangeImages then restores the tray look
 * 0.23 s later and clears canMove. Other scripts start ToolBack by name once a task is done; it
 * returns the tool and either calls ToolOut or schedules GameplayEnd.
 */
using System.Collections;
using UnityEngine;

public class MoveTool : MonoBehaviour {

	public Vector3 returnPosition;
	public float begin_rot, end_rot;
	private GameObject bottom_tray, moving_tool;
	private SpriteRenderer tray_img;
	public GameObject [] hints;
	/// <summary>
	/// This is the held sprite's original scale, captured in Start so the enlarged pick-up scale
	/// can be undone.
	/// </summary>
	private Vector3 scale;
	private ToolsManager _toolManager;
	public bool isLastTool, isSwitchScene;

	private bool isBegin = false;

	public Collider2D [] movingCollider;

	private bool canMove = false;
	
	
	// Use this for initialization
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent< SpriteRenderer >();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		scale = moving_tool.transform.localScale;
		_toolManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;
		for ( int i = 0; i < movingCollider.Length ; i++ ){
			
			if ( movingCollider [ i ] != null )
				movingCollider [ i ].enabled = false;	
			
		}
	}
	
	
	void OnMouseDown () {

		if ( gameObject.tag != "Untagged" ) {

			// canMove stays true from pick-up until ChangeImages runs, so presses during that time
			// do not restart the pick-up.
			if ( !canMove ){
	
				//change the image
				tray_img.enabled = false;
				moving_tool.SetActive(true);
				// The two-argument Vector3 constructor sets z to 0. For a stored scale (1, 1, 1),
				// the held scale becomes (1 + RESIZE_DIFF, 1 + RESIZE_DIFF, 0) until ChangeImages
				// restores it.
				moving_tool.transform.localScale = new Vector3 ( scale.x + MyConstants.RESIZE_DIFF, scale.y + MyConstants.RESIZE_DIFF );
				
				//rotate it a bit when picked
				iTween.RotateTo ( gameObject, iTween.Hash ( "z", begin_rot, "time", .25, "islocal", true ) );
				for ( int i = 0; i < hints.Length; i++ ) {
					hints[i].SetActive(true);
				}
				
				gameObject.GetComponent < BoxCollider2D >().enabled = false;
				
				//enable colliders
				for ( int i = 0; i < movingCollider.Length ; i++ ){
					
					if ( movingCollider [ i ] != null )
						movingCollider [ i ].enabled = true;	
					
				}
				
				
				canMove = true;

			}
		}

	}
	
	void OnMouseDrag () {
		
		// ScreenToWorldPoint with z 10 places the tool 10 units in front of the main camera, in
		// world space. returnPosition, by contrast, is applied as a local position.
		if ( gameObject.tag != "Untagged" && canMove ) {
			//move the picked tool
			gameObject.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, 10.0f ) );
		}
	}
	
	void OnMouseUp () {
		
		if ( gameObject.tag != "Untagged" && canMove ) {
			//return to original place
			iTween.MoveTo ( gameObject, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
			iTween.RotateTo ( gameObject, iTween.Hash ( "z", end_rot, "time", .25, "islocal", true ) );
			
			// The 0.23 s delay swaps the images just before the 0.25 s return tween ends.
			Invoke ("ChangeImages", 0.23f);
			
			for ( int i = 0; i < hints.Length; i++ ) {
				hints[i].SetActive(false);
			}
			
			//disable the colliders and reset the object
			for ( int i = 0; i < movingCollider.Length ; i++ ){
				
				if ( movingCollider [ i ] != null )
					movingCollider [ i ].enabled = false;	
				
			}

		}
	}
	
	/// <summary>
	/// Blood_Machine and Cotton start this by name with a delay. Reparenting to the tray first
	/// makes the local returnPosition measure from the tray again after the tool was docked
	/// elsewhere.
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
		
		// isLastTool chooses between handing off to the next tool and scheduling
		// ToolsManager.GameplayEnd after 0.3 s.
		if( !isLastTool ){
			_toolManager.ToolOut();
		} else {
			//final to plan the end
			_toolManager.Invoke ("GameplayEnd", 0.3f );
		}
	}
	
	void ChangeImages () {
		tray_img.enabled = true;
		moving_tool.SetActive(false);
		moving_tool.transform.localScale = scale;
		// canMove is cleared here rather than on release, so a new pick-up is only accepted once
		// the images are back.
		canMove = false;


		gameObject.GetComponent < BoxCollider2D >().enabled = true;
	}

}
