/*
 * Stretches this object's sprite to fill the main orthographic camera's view, once at start (also
 * in edit mode) and again whenever R is pressed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BgScaleToScreenSize : MonoBehaviour {

	SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		Resize();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.R))
		{
			Resize();
		}
	}

	void Resize()
	{
		sr = GetComponent<SpriteRenderer>();

		if (sr == null)
		{
			return;
		}

		transform.localScale = new Vector3 (1,1,1);
		
		//–get the render bounds size
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;
		
		float unityWorldHeight = 0;
		float unityWorldWidth = 0;
		
		unityWorldHeight = Camera.main.orthographicSize * 2.0f;
		// Visible width is the height times the aspect ratio, so size 5 at 1920×1080 gives a
		// height of 10, a width of about 17.78, and an x scale of about 4.44 for a 4-unit sprite.
		unityWorldWidth = unityWorldHeight / Screen.height * Screen.width;
		
		
		Vector3 tempScale = transform.localScale;
		tempScale.x = unityWorldWidth / width;
		transform.localScale = tempScale;
		
		Vector3 tempScale1 = transform.localScale;
		tempScale1.y = unityWorldHeight / height;
		transform.localScale = tempScale1;
	}
}
