using UnityEngine;

 
/// <summary>
/// Tray forceps handing out the right half first and the left half once hasTopCollided is set.
/// </summary>
public class Forceps : MonoBehaviour {

	public Vector3 returnPosition;
	private GameObject bottom_tray, moving_tool;
	private SpriteRenderer tray_img;
	public GameObject forcep_right, forcep_left;
	public GameObject hint_top, hint_bottom;
	public bool hasTopCollided;
	public Collider2D [] movingCollider;

	private bool canMove = false;
	/// <summary>
	/// The Vector3 literal is converted to Vector2, so z is dropped.
	/// </summary>
	private Vector2 s = new Vector3 ( .85f, .85f );
	
	
	// Use this for initialization
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent< SpriteRenderer >();
		moving_tool = gameObject.transform.GetChild (0).gameObject;

		// Colliders stay off until a pick, so the resting tool cannot trigger targets.
		for ( int i = 0; i < movingCollider.Length ; i++ ){

			if ( movingCollider [ i ] != null )
				movingCollider [ i ].enabled = false;	

		}
	}
	
	
	//move functions
	void OnMouseDown () {
		if ( gameObject.tag != "Untagged" ) {

			// A pick within the return delay cancels the pending swap, which would hide this half.
			CancelInvoke ("ChangeImages");
			//change the image
			canMove = true;
			tray_img.enabled = false;

			//do this if this is the first forceps, it means only right can be used
			if ( !hasTopCollided ) {
				// Picks get enlarged by RESIZE_DIFF; ChangeImages restores s afterward.
				forcep_right.transform.localScale = new Vector2 ( s.x + MyConstants.RESIZE_DIFF, s.y + MyConstants.RESIZE_DIFF );
				forcep_right.SetActive ( true );
				hint_top.SetActive(true);
				// Removing a running iTween stops a return tween from fighting the drag.
				if ( forcep_right.GetComponent<iTween>() ) {
					Destroy ( forcep_right.GetComponent<iTween>() );
				}
			} else { //do this if the right forceps was already used and merged, the left can be used now
				forcep_left.SetActive( true );			//left forceps
				hint_bottom.SetActive(true);
				forcep_left.transform.localScale = new Vector2 ( s.x + MyConstants.RESIZE_DIFF, s.y + MyConstants.RESIZE_DIFF );
				if ( forcep_left.GetComponent<iTween>() ) {
					Destroy ( forcep_left.GetComponent<iTween>() );
				}
			}
			
			//enable colliders
			for ( int i = 0; i < movingCollider.Length ; i++ ){

				if ( movingCollider [ i ] != null )
					movingCollider [ i ].enabled = true;	

			}
		}
	}
	
	void OnMouseDrag () {

		if ( gameObject.tag != "Untagged" ) {
			//move the picked forceps (or moving_tool)
			if ( !hasTopCollided ) {
				// Depth 10 sets the world plane the mouse maps onto; the camera distance must
				// match.
				forcep_right.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, 10.0f ) );
			} else {
				forcep_left.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, 10.0f ) );
			}
		}
	}
	
	void OnMouseUp () {
		
		if ( gameObject.tag != "Untagged" ) {
			//return to original place
			if ( !hasTopCollided ) {
				iTween.MoveTo ( forcep_right, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
				hint_top.SetActive(false);
			} else {
				iTween.MoveTo ( forcep_left, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
				// The right half may have landed during this drag, so its hint goes too.
				hint_top.SetActive(false);
				hint_bottom.SetActive(false);
			}

			
			//disable the colliders and reset the object
			for ( int i = 0; i < movingCollider.Length ; i++ ){

				if ( movingCollider [ i ] != null )
					movingCollider [ i ].enabled = false;	

			}
			
			// 0.23 seconds lets the 0.25 second return tween nearly finish before the tray image
			// swaps back.
			Invoke ("ChangeImages", 0.23f);

		}
	}
	
	void ChangeImages () {

		tray_img.enabled = true;
		// Re-reads hasTopCollided, so if the right half landed during the delay the left half is
		// hidden instead.
		if ( !hasTopCollided  ) {

			forcep_right.SetActive(false);
			forcep_right.transform.localScale = s;
		} else {

			forcep_left.SetActive(false);
			forcep_left.transform.localScale = s;
		}
	}



}
