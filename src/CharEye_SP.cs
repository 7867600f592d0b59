using UnityEngine;
using System.Collections;


/// <summary>
/// SpriteRenderer twin of CharEye_Can, blinking every 2 seconds.
/// </summary>
public class CharEye_SP : MonoBehaviour {

	public string eyesLocation;		//string where all the sprites are store
	private SpriteRenderer eyeCloseImg;

	// Use this for initialization
	void Start () {

		eyeCloseImg = gameObject.GetComponent<SpriteRenderer>();
		// OnEnable runs before Start and already scheduled this repeat; cancelling it first keeps
		// one repeat, so each cycle blinks once.
		CancelInvoke ();
		InvokeRepeating ( "eyeCloseAnimation", 0.5f, 2f );

	}

	void OnEnable (){
		InvokeRepeating ( "eyeCloseAnimation", 0.5f, 2f );
	}
	void OnDisable () {
		CancelInvoke();
		StopAllCoroutines ();
	}

	public void StopEyeAnim( ){
		CancelInvoke();
		StopAllCoroutines ();
		// Leaves frame 1 showing as a fixed pose after stopping the cycle.
		eyeCloseImg.sprite = Resources.Load < Sprite >( eyesLocation + 1 );
		eyeCloseImg.enabled = true;
	}

	public void eyeCloseAnimation () {
		StartCoroutine ( "EyesAnim" );
	}


	IEnumerator EyesAnim () {

		// Only frame 1 is used; a blink lasts 0.1 seconds before the image is hidden.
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
