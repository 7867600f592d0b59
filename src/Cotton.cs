/*
 * Counts rubbing passes of a draggable cotton tool over targets tagged "CottonColliderTag". Each
 * entry lowers the target sprite's alpha by 0.1 while the alpha is at least 0. The first entry
 * after the alpha drops below 0 retires that target and plays particles. When current_collision
 * reaches the inspector-set total_collisions, the tool untags itself and returns through the
 * MoveTool on the same object.
 */
using System.Collections;
using UnityEngine;


public class Cotton : MonoBehaviour {

	public Vector3 returnPosition;
	private GameObject bottom_tray, moving_tool;
	private SpriteRenderer tray_img;
	public int total_collisions, current_collision;
	private ToolsManager _toolManager;
	public GameObject hint;
	private MoveTool _moveTool;
	
	// Use this for initialization
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent< SpriteRenderer >();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		_toolManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;
		_moveTool = gameObject.GetComponent < MoveTool >();
	}

	void OnTriggerEnter2D ( Collider2D collider ) {

		if ( collider.tag == "CottonColliderTag" ) {

			SpriteRenderer mySprite = collider.GetComponent < SpriteRenderer >();

			Color c = mySprite.color;
			SoundController._SC.PlayCottonBudrubbingSound();
			// Starting from alpha 1.0, about eleven or twelve entries are needed before a target
			// counts. Ten entries bring the alpha to about 0, and float rounding decides whether
			// one more subtraction is required.
			if ( c.a >= 0 ) {
				c.a += -0.1f;
				mySprite.color = c;
				SoundController._SC.PlayCottonBudrubbingSound();
			} else {

				//make a collision
				current_collision++;
				
				//end collider
				collider.enabled = false;
				
				//end highlight
				collider.transform.GetChild(0).GetComponent < SpriteRenderer >().enabled = false;
				
				//get confetti
				if(Application.loadedLevelName != "BloodCount") {
					_toolManager.PlayFinishParticles ( collider.gameObject, Vector3.zero  );
				} else {
					// In the "BloodCount" scene, the particles are offset 1.5 units down from the
					// target.
					_toolManager.PlayFinishParticles ( collider.gameObject, new Vector3(0,-1.5f,0 )  );
				}

				//check if all collided
				if ( current_collision == total_collisions ) {
					
					print ("Dirt Cleaned!");
					// Untagging makes this object's MoveTool handlers ignore further mouse input,
					// so the player cannot drag the tool while ToolBack returns it.
					gameObject.tag = "Untagged";
					_moveTool.StartCoroutine ("ToolBack", 0.2f );

				}
			}
			
		}

	}

	IEnumerator CottonBack () {
		iTween.MoveTo ( gameObject, iTween.Hash ( "position", returnPosition, "time", .25, "islocal", true ) );
		iTween.RotateTo ( moving_tool, iTween.Hash ( "z", 45, "time", .25, "islocal", true, "delay", 0.5f ) );
		
		Invoke ("ChangeImages", 0.23f);
		
		yield return new WaitForSeconds(0.5f);
		
		_toolManager.ToolOut();
	}



}
