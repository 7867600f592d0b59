using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class G1_D_Forcep : MonoBehaviour
{

	GameObject bottom_tray;
	Image tray_img;
	public GameObject forcep_right;
	public GameObject forcep_left;
	public Vector3 returnPosition;
	ToolsManager _toolsmanager;
	public bool hasRightCollided;
	public GameObject hint_right;
	public GameObject hint_left;
	public Collider2D[] movingCollider;


	void Start(){
		// This tray image stays hidden while dragging and ChangeImages shows it again.
		tray_img=gameObject.GetComponent<Image>();
		bottom_tray=gameObject.transform.parent.gameObject;
		_toolsmanager=FindObjectOfType<ToolsManager>();
		//for forcep_right and forcep_left the respective colliders are in their parents
		for(int i=0;i<movingCollider.Length;i++)
		{
			if(movingCollider[i]!=null)
			movingCollider[i].enabled=false;
		}
	}

	public void BeginDrag()
	{
		// Once a tool's step is done its tag is set to Untagged, and every drag handler then does
		// nothing.
		if (gameObject.tag != "Untagged") {
			// hasRightCollided chooses which forcep copy moves: the right one until it is set, the
			// left one after.
			if(hasRightCollided==false)
			{
				forcep_right.SetActive (true);
				hint_right.SetActive(true);

				//if the tool is colliding,it has tweening enabled
				if (forcep_right.GetComponent<iTween> ())
					Destroy (forcep_right.GetComponent<iTween> ());
			}
			else 
			{
				forcep_left.SetActive(true);
				hint_left.SetActive(true);

				//if the tool is colliding,it has tweening enabled
				if(forcep_left.GetComponent<iTween>())
				{
					Destroy(forcep_left.GetComponent<iTween>());
				}
			}
			// Colliders stay off between drags so a forcep lying still cannot trigger anything.
			for(int i=0;i<movingCollider.Length;i++)
			{
				if(movingCollider[i]!=null)
				movingCollider[i].enabled=true;
			}
		}
	}

	public void Drag(){
		if (gameObject.tag != "Untagged") {

			if(hasRightCollided==false)
			{
				// Depth 10 places the tool on the same plane the anchors use.
				forcep_right.transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
			}else
			{
				forcep_left.transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
			}
		}
	}

	public void EndDrag(){
		if (gameObject.tag != "Untagged") {

			//for checking which tool is moving and then set the other tool back to its initialposition
			if(hasRightCollided==false)
			{
				// returnPosition is local, so it is read in the tray's space.
				iTween.MoveTo (forcep_right, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));
			}else
			{
				iTween.MoveTo (forcep_left, iTween.Hash ("position",returnPosition,"time", 0.25, "islocal", true));
			}

			//	the delay is to make sure that the back to tray animation is completed before changing the image
			Invoke ("ChangeImages", 0.21f);
			hint_right.SetActive(false);
			hint_left.SetActive(false);
			for(int i=0;i<movingCollider.Length;i++)
			{
				if(movingCollider[i]!=null)
				movingCollider[i].enabled=false;

			}
		}
	}


	void ChangeImages()
	{
		// This runs 0.21 s after the 0.25 s return tween starts, so it hides the tool a moment
		// before the tween ends.
		tray_img.enabled = true;
		if(hasRightCollided==false)
		{
			forcep_right.SetActive(false);
		}else
		{
			forcep_left.SetActive(false);
		}
	}
}
