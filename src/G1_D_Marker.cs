/*
 * Lets the player drag a marker onto the site named "MarkerCollider", then draw the cut line by
 * moving the pointer down. After the hit, the marker is attached and its child is tagged.
 * Marker_Drag then lowers it while filling markerline_img, and at full fill MarkerBack returns it
 * to the tray. The tag on the marker gates the drag handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Marker that draws the line to cut.
/// </summary>
public class G1_D_Marker : MonoBehaviour {


	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject cap;
    public Vector3 returnPosition;
	private ToolsManager_knee _toolsmanager;

    public Image markerline_img;

    public GameObject hint;

    /// <summary>
    /// Pointer position from the previous Marker_Drag call.
    /// </summary>
    private Vector2 LastPosition;
	void Start () {

		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_knee> ();
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "MarkerCollider")
        {
            print("Marker Collision!");

            // Turning off the marker's own collider stops it from triggering again while attached.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.tag = "Untagged";
            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(40f , 135f, 0f), "time", 0.25f, "islocal", true));
            // Unlike the move, this rotation is not marked islocal.
            iTween.RotateTo(gameObject, iTween.Hash("z", 30f, "time", 0.25f, "easetype", iTween.EaseType.easeInOutSine));

            moving_tool.tag = "MoveToolTag";
            SoundController._SC.PlayInjectionInsertSound();
            hint.SetActive(false);
        }
    }

	public void Marker_Drag()
	{
		if (moving_tool.tag != "Untagged") {
            // Each downward step lowers the marker 2.8 units and adds 0.007 fill. From 0, full
            // fill takes about 143 steps, roughly 400 units.
            if (Input.mousePosition.y < LastPosition.y && markerline_img.fillAmount < 1f)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 2.8f, 0);
                markerline_img.fillAmount += 0.007f;
                if (markerline_img.fillAmount >= 1f)
                {
                    moving_tool.tag = "Untagged";
                    SoundController._SC.particlesEffect();
                    StartCoroutine(MarkerBack());
                }
            }
        }
        // This updates on every call, locked or not, so downward motion is measured between
        // consecutive calls.
        LastPosition = Input.mousePosition;
    }
    IEnumerator MarkerBack()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        Invoke("ChangeImages", 0.25f);
        // TrayBack runs 0.05 s after ChangeImages.
        _toolsmanager.Invoke("TrayBack", 0.3f);
    }
	public void BeginDrag()
	{
		// The marker's collider and drag state are not toggled here; only the tag gates dragging.
		if (gameObject.tag != "Untagged") {
            hint.SetActive(true);
            tray_img.enabled = false;
			moving_tool.SetActive (true);
		}
	}
	public void Drag()
	{
		if (gameObject.tag != "Untagged") {
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}
	public void EndDrag()
	{
        if (gameObject.tag != "Untagged")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", 0.21f);
            hint.SetActive(false);
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
    }
}
