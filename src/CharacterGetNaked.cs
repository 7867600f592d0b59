/*
 * Plays a frame-by-frame reveal once, through one of two entry points. PointerClick runs a version
 * that fades with Image.CrossFadeAlpha and then calls ToolsManager_2.BringTray. OnMouseDown runs
 * an iTween version that then calls ToolsManager.FirstTool. Both entry points clear this object's
 * tag first, so whichever fires first blocks the other.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterGetNaked : MonoBehaviour {

	public GameObject [] pixelated;
	public GameObject naked;
	private ToolsManager _toolsManager;
	private ToolsManager_2 _toolsManager_2;

	public GameObject hand_hint;
	
	// Use this for initialization
	void Start () {
		_toolsManager = FindObjectOfType( typeof(ToolsManager) ) as ToolsManager;
		_toolsManager_2 = FindObjectOfType( typeof(ToolsManager_2) ) as ToolsManager_2;
	}

	public void PointerClick () {
		
		// The tag works as a one-shot latch shared with OnMouseDown.
		if ( gameObject.tag != "Untagged" ) {

			gameObject.tag = "Untagged";
			StartCoroutine ( PixelatedAnimation_2 () );

		}
	}


	IEnumerator PixelatedAnimation_2 () {

		hand_hint.SetActive(false);
		pixelated[0].SetActive(true);
		yield return new WaitForSeconds (0.3f);

		// Each step swaps the previous frame for the next. With five frames, the reveal takes 0.3
		// + 4 × 0.3 = 1.5 s.
		for ( int i = 1; i < pixelated.Length; i++ ) {


			pixelated[i - 1].SetActive ( false );
			pixelated[i].SetActive ( true );

			yield return new WaitForSeconds ( 0.3f  );

		}
		
		// Index 4 is the last frame when pixelated holds five entries.
		pixelated[4].GetComponent < Image >().CrossFadeAlpha ( 0f, 1f, false );
		// A zero-duration fade makes naked transparent before it is activated, so the fade below
		// brings it in from 0.
		naked.GetComponent < Image >().CrossFadeAlpha ( 0f, 0f, false );
		
		naked.SetActive(true);
		
		gameObject.GetComponent < Image >().CrossFadeAlpha ( 0f, 1f, false );
		naked.GetComponent < Image >().CrossFadeAlpha ( 1f, 1f, false );

		// The 1.1 s wait outlasts the 1 s fades before the tray is brought in.
		yield return new WaitForSeconds (1.1f);

		_toolsManager_2.BringTray ();

	}





	void OnMouseDown () {
		
		if ( gameObject.tag != "Untagged" ) {

			gameObject.tag = "Untagged";
			StartCoroutine ( PixelatedAnimation () );

		}
	}

	IEnumerator PixelatedAnimation () {

		hand_hint.SetActive(false);
		pixelated[0].SetActive(true);
		yield return new WaitForSeconds (0.3f);

		for ( int i = 1; i < pixelated.Length; i++ ) {

			pixelated[i - 1].SetActive ( false );
			pixelated[i].SetActive ( true );
			yield return new WaitForSeconds ( 0.31f  );

		}
	
		iTween.FadeTo ( pixelated[4], iTween.Hash("alpha", 0, "time", 1, "islocal", true));
		iTween.FadeTo ( naked, iTween.Hash("alpha", 0, "time", 0, "islocal", true));
		
		naked.SetActive(true);
		
		// includechildren false fades only this object's own renderer, not the pixelated frames
		// beneath it.
		iTween.FadeTo ( gameObject, iTween.Hash("alpha", 0, "time", 1, "islocal", true, "includechildren", false) );
		iTween.FadeTo ( naked, iTween.Hash("alpha", 1, "time", 1, "islocal", true) );
		
		yield return new WaitForSeconds (1.1f);

		_toolsManager.FirstTool ();

	}


}
