/*
 * When an object named "MachineCollider" enters this trigger, this object untags itself, docks
 * inside that collider and starts two coroutines that run side by side. One fades in a sprite
 * named "blood". The other counts a TextMesh up in 0.1 steps, flashes it red, then hands control
 * to the scene's MoveTool through its ToolBack coroutine. The count field is set to zero in Start
 * and only the counting coroutine advances it.
 */
using System.Collections;
using UnityEngine;

public class Blood_Machine : MonoBehaviour {

	public TextMesh count_text;
	private float count;
	private MoveTool _moveTool;

	
	// Use this for initialization
	void Start () {
		count = 0;
		_moveTool = FindObjectOfType( typeof(MoveTool) ) as MoveTool;
		
	}

	void OnTriggerEnter2D ( Collider2D collider  ) {

		if ( collider.name == "MachineCollider" ) {

			print ("MachineCollision");

			//make it untagable
			gameObject.tag = "Untagged";
			
			//end collider
			collider.enabled = false;
			
			//stay near the collider
			gameObject.transform.parent = collider.transform;
			
			//stop moving
			iTween.MoveTo( gameObject.gameObject, iTween.Hash( "position", new Vector3( -0.03f, -1.53f, 0 ), "time", .25, "islocal", true ) );
			
			//stop highlight
			collider.transform.GetChild(0).gameObject.SetActive(false);
			
			// Both coroutines start together: the blood fade begins after 0.5 s, and the count
			// begins after 1 s.
			StartCoroutine ( StartBloodCount () );
			StartCoroutine ( ShowBlood () );
		}

	}

	IEnumerator ShowBlood () {

		GameObject blood = GameObject.Find ("blood");

		// A zero-time fade sets the alpha to 0 before the renderer is enabled, so the 3 s fade
		// below starts from fully transparent.
		iTween.FadeTo( blood, iTween.Hash ("alpha", 0, "time", 0, "islocal", true));
		yield return new WaitForSeconds(0.5f);
		blood.GetComponent < SpriteRenderer >().enabled = true;
		iTween.FadeTo( blood, iTween.Hash ("alpha", 1, "time", 3, "islocal", true));


	}

	IEnumerator StartBloodCount () {

		yield return new WaitForSeconds(1);

		// Each pass sets the text before adding 0.1, so the last text shown is the largest
		// accumulated value under 3.8, formatted to one decimal.
		while (count < 3.8f) {
			yield return new WaitForSeconds(0.1f);
			count_text.text = string.Format("{0:#0.0}", count);
			count += 0.1f;
		}

		yield return new WaitForSeconds(0.5f);

		count_text.color = new Vector4(1,0,0,1);

		// Four hide/show cycles of 0.6 s take 2.4 s and end with the text visible.
		for ( int i = 0; i < 4; i++ ) {
			yield return new WaitForSeconds(0.3f);
			count_text.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			count_text.gameObject.SetActive(true);
		}

		yield return new WaitForSeconds(1f);
		_moveTool.StartCoroutine("ToolBack", 0.1f);

	}

}
