/*
 * Lets the player drag a clip from a tray onto the collider named "LowerBone", where it snaps into
 * place, sends the tray back and plays a sound and particles. Setting the tag to "Untagged" on the
 * hit leaves the clip on the bone, because the drag handlers check that tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class G1_D_LowerClip : MonoBehaviour {


	private GameObject bottom_tray;
	private GameObject moving_tool;
	private Image tray_img;
    public Vector3 returnPosition;
	private ToolsManager_knee _toolsmanager;

    public GameObject hint;

    private bool canMove;

	void Start ()
    {
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_knee> ();

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "LowerBone")
        {
            gameObject.tag = "Untagged";
            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;

            // The clip snaps to 119 above the bone's anchor at once, without a tween.
            gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 119f, 0f);
            // TrayBack is called right away, unlike the delayed Invoke the other tools use.
            _toolsmanager.TrayBack();
            
            hint.SetActive(false);
            SoundController._SC.PlayBoneCollision();
            _toolsmanager.PlayFinishParticles(collider.gameObject, new Vector3(0f, 125f, -100f));
        }
    }



	public void BeginDrag()
	{
		// The !canMove check stops BeginDrag from running again during a live drag; EndDrag clears
		// canMove.
		if (gameObject.tag != "Untagged" && !canMove) {
            tray_img.enabled = false;
			moving_tool.SetActive (true);
            hint.SetActive(true);
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
        }
	}
	public void Drag()
	{
		if (gameObject.tag != "Untagged" && canMove) {
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}
	public void EndDrag()
	{
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            // ChangeImages waits the full 0.25 s of the return tween.
            Invoke("ChangeImages", 0.25f);
            hint.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
    }
}
