/*
 * Blinks a UI Image using sprites loaded from Resources by eyesLocation plus a frame number. While
 * the object is enabled, a blink starts after 0.5 s and then every 3 s. StopEyeAnim cancels the
 * repeat and any running blink, and leaves frame 1 showing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharEye_Can : MonoBehaviour {

	public string eyesLocation;		//string where all the sprites are store
	private Image eyeCloseImg;

	// Use this for initialization
	void Start () {

		eyeCloseImg = gameObject.GetComponent<Image>();

	}

	public void StopEyeAnim( ){

		CancelInvoke ();
		StopAllCoroutines ();

		eyeCloseImg.sprite = Resources.Load < Sprite >( eyesLocation + 1 );
		eyeCloseImg.enabled = true;
	}


	void OnEnable (){
		InvokeRepeating ( "eyeCloseAnimation", 0.5f, 3f );
	}
	void OnDisable () {
		CancelInvoke();
		StopAllCoroutines ();

	}

	public void eyeCloseAnimation () {
		StartCoroutine ( "EyesAnim" );
	}


	IEnumerator EyesAnim () {

		// Each loop runs exactly once with i = 1, so frame 1 shows for two 0.05 s steps before the
		// image is hidden.
		for ( int i = 1; i < 2; i++ ) {
			eyeCloseImg.sprite = Resources.Load < Sprite >( eyesLocation + i );
			eyeCloseImg.enabled = true;
			yield return new WaitForSeconds (0.05f);
		}

		for ( int i = 1; i > 0; i-- ) {
			eyeCloseImg.sprite = Resources.Load < Sprite >( eyesLocation + i );
			eyeCloseImg.enabled = true;
			yield return new WaitForSeconds (0.05f);
		}

		eyeCloseImg.enabled = false;
	}
	
}
