/*
 * Lets the player drag a syringe from a tray onto two injection sites and inject at each. On a hit
 * with "InjectionCollider_lower" or "InjectionCollider_upper", the syringe attaches to the site
 * and tags its child "MoveToolTag", which lets InjectPatient run InjectionAnim_E. That fades
 * through three images and then hands off to InjectionBack, which returns the syringe to the tray.
 * ChangeImages re-tags the tool and resets the images, so it can be dragged again for the second
 * site. collision_no tells InjectionBack when both sites are done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class G1_D_Injection : MonoBehaviour {


	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject cap;
    public Vector3 returnPosition;
	private ToolsManager_knee _toolsmanager;

    public GameObject piston;
    public Image injection_1, injection_2, injection_3;

    /// <summary>
    /// Each hit adds one, and each site's collider is disabled on its hit, so a value of 2 means
    /// both sites were reached.
    /// </summary>
    private int collision_no;

    public GameObject hint_lower, hint_upper;
    /// <summary>
    /// The site of the latest hit, where InjectionBack plays finish particles.
    /// </summary>
    private GameObject this_collider;

    private bool canMove;

	void Start () {

		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_knee> ();
        // Zero-duration fades hide the second and third frames at once, leaving only injection_1
        // visible.
        injection_2.CrossFadeAlpha(0f, 0f, false);
        injection_3.CrossFadeAlpha(0f, 0f, false);

    }

    void OnTriggerEnter2D (Collider2D collider)
    {
        if (collider.name == "InjectionCollider_lower")
        {
			gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-55f , (-140f), 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            iTween.RotateTo(gameObject, iTween.Hash("z", -51, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            // The child's tag is what InjectPatient checks; InjectionAnim_E clears it again.
            moving_tool.tag = "MoveToolTag";
            collision_no += 1;
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            this_collider = collider.gameObject;
            // EndDrag skips the untagged tool, so the hints are hidden here.
            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
        }
        if (collider.name == "InjectionCollider_upper")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(50f , 132f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            iTween.RotateTo(gameObject, iTween.Hash("z", 130, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            moving_tool.tag = "MoveToolTag";
            collision_no += 1;
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            this_collider = collider.gameObject;
            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
        }
    }

    public void InjectPatient()
    {
        // InjectionAnim_E untags the child as its first step, so repeated calls cannot start a
        // second sequence.
        if (moving_tool.tag != "Untagged")
        {
            StartCoroutine(InjectionAnim_E());
        }
    }
    IEnumerator InjectionAnim_E()
    {
        moving_tool.tag = "Untagged";

        injection_1.CrossFadeAlpha(0f, 0.5f, false);
        injection_2.CrossFadeAlpha(1f,0.5f,false);
        // Each 0.5 s crossfade hides one frame and shows the next; the 0.51 s wait lets the first
        // fade finish.
        yield return new WaitForSeconds(0.51f);

        injection_2.CrossFadeAlpha(0f, 0.5f, false);
        injection_3.CrossFadeAlpha(1f, 0.5f, false);

        // InjectionBack waits 1 s before returning, so the second fade is done before the syringe
        // moves.
        StartCoroutine(InjectionBack());
        SoundController._SC.PlayInjectionInsertSound();
    }
    IEnumerator InjectionBack()
    {
        yield return new WaitForSeconds(1f);
        _toolsmanager.PlayFinishParticles(this_collider, new Vector3(0f,0f,-100f));
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        canMove = false;
        Invoke("ChangeImages", 0.25f);
        // Only after the second site is the tray sent back and the object named "stick_inpos"
        // tagged and set pulsing.
        if (collision_no == 2)
        {
            _toolsmanager.Invoke("TrayBack", 0.5f);

            GameObject obj = GameObject.Find("stick_inpos");
            obj.tag = "MoveToolTag";
            obj.GetComponent<TweenScale>().enabled = true;
        }
    }
    public void BeginDrag()
    {
        // Requiring !canMove blocks a second BeginDrag during a live drag; EndDrag and
        // InjectionBack clear it.
        if (gameObject.tag != "Untagged" && !canMove)
        {

            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint_lower.SetActive(true);
            hint_upper.SetActive(true);
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
        }
    }
    public void Drag()
    {
        if (gameObject.tag != "Untagged" && canMove)
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }
	public void EndDrag()
	{
        if (gameObject.tag != "Untagged" && canMove)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", 0.21f);
            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
        // ChangeImages re-enables the tool's box collider, tags it "MoveToolTag" and resets the
        // fades to the first frame, which makes the syringe usable for the other site.
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        gameObject.tag = "MoveToolTag";
        injection_1.CrossFadeAlpha(1f, 0f, false);
        injection_2.CrossFadeAlpha(0f, 0f, false);
        injection_3.CrossFadeAlpha(0f, 0f, false);
    }
}
