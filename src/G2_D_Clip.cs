/*
 * Handles a clip tool dragged from the tray: BeginDrag shows the hint and the moving image, Drag
 * follows the pointer, and EndDrag tweens the tool back and restores the tray icon after 0.21 s.
 * Entering the collider named ClipCollider places the clip instead and hands control back to
 * ToolsManager_2.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class G2_D_Clip : MonoBehaviour
{
	GameObject bottom_tray;
	Image tray_img;
	GameObject moving_tool;
	public Vector3 returnPosition;
	ToolsManager_2 _toolsmanager;
	public GameObject hint;

	// Use this for initialization
	void Start ()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_2> ();
	}

	void OnTriggerEnter2D(Collider2D collider){

		if (collider.name == "ClipCollider") 
		{
			
			// Untagging makes the drag callbacks ignore the tool. The collider's first child then
			// shows the placed clip while this object is hidden and its local position is reset to
			// returnPosition, so no return tween is needed.
			gameObject.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			collider.transform.GetChild(0).gameObject.SetActive (true);
			gameObject.SetActive (false);
			gameObject.transform.localPosition = returnPosition;
			hint.SetActive (false);
			_toolsmanager.Invoke ("TrayBack",0.2f);
			SoundController._SC.PlayBoneCollision ();
			_toolsmanager.PlayFinishParticles (collider.gameObject,new Vector3 (0f, 0f, -100f));
		}
	}

	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
			hint.SetActive (true);
			tray_img.enabled = false;
			moving_tool.SetActive (true);
		}
	}

	public void Drag(){
		if (gameObject.tag != "Untagged") {
			gameObject.transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));

		}
	}

	public void EndDrag(){
		if (gameObject.tag != "Untagged") {
			iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));
			hint.SetActive (false);		

			//	the delay is to make sure that the back to tray animation is completed before changing the image
			Invoke ("ChangeImages", 0.21f);
		}
	}


	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
