/*
 * Lets the player drag a knife onto the site named "KnifeCollider", then cut by moving the pointer
 * downward. After the hit, the knife is attached and locked, and KnifeDrag moves it down while
 * filling cut_image. At a fill of 0.83 it stops and KnifeBack returns it to the tray. The tag on
 * the knife gates the drag handlers, and the tag on its child gates KnifeDrag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class G1_D_Knife : MonoBehaviour {


	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject cap;
    public Vector3 returnPosition;
	private ToolsManager_knee _toolsmanager;

    public Image cut_image;
    public Image marker_line;

    public GameObject hint;

    private bool canMove;

    /// <summary>
    /// Pointer position from the previous KnifeDrag call, used to detect downward motion.
    /// </summary>
    private Vector2 LastPosition;
	void Start () {

		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_knee> ();
        // The collider stays off until BeginDrag, so the knife can only trigger while being
        // dragged.
        GetComponent<Collider2D>().enabled = false;
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "KnifeCollider")
        {
            print("Knife Collide");

            gameObject.tag = "Untagged";
            // Turning off the knife's own collider stops further trigger hits while it sits at the
            // site.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-18, 195, 0), "time", 0.25f, "islocal", true));

            cut_image.enabled = true;
            hint.SetActive(false);
            SoundController._SC.PlayInjectionInsertSound();

            moving_tool.tag = "MoveToolTag";
        }
    }

	public void KnifeDrag()
	{
		if (moving_tool.tag != "Untagged") {
            // Each downward pointer step lowers the knife 2.8 units and adds 0.0053 fill. From a
            // fill of 0, reaching 0.83 takes about 157 steps, or roughly 440 units of travel.
            if(Input.mousePosition.y < LastPosition.y && cut_image.fillAmount < 1f )
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 2.8f, 0);
                cut_image.fillAmount += 0.0053F;
                if(cut_image.fillAmount  >= 0.83f)
                {
                    moving_tool.tag = "Untagged";
                    SoundController._SC.particlesEffect();
                    StartCoroutine(KnifeBack());
                }
            }
		}
        // This updates on every call, even while locked, so each step compares two consecutive
        // pointer positions.
        LastPosition = Input.mousePosition;
    }
    IEnumerator KnifeBack()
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
		if (gameObject.tag != "Untagged") {
            hint.SetActive(true);
            tray_img.enabled = false;
			moving_tool.SetActive (true);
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
            canMove = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            hint.SetActive(false);
            Invoke("ChangeImages", 0.21f);
            GetComponent<Collider2D>().enabled = false;
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
    }
}
