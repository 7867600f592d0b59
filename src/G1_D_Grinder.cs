/*
 * Lets the player drag a grinder from a tray and, when its trigger reaches a grinder site, plays a
 * scripted cut before sending the tool back. OnTriggerEnter2D recognises two sites by collider
 * name, "GrinderCollider_lower" and "GrinderCollider_upper". It attaches the tool to the site and
 * starts GrinderAnimation_1 or GrinderAnimation_2, which tween the tool and a bone piece and then
 * call GrinderBack. The upper site's collider is enabled only when the lower sequence ends, and
 * isLowerCollided switches the hint BeginDrag shows, so the lower cut comes first. Setting the tag
 * to "Untagged" locks out BeginDrag, Drag and EndDrag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class G1_D_Grinder : MonoBehaviour {

	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject cap;
    /// <summary>
    /// Tray-local target for the return tweens; it is used with islocal, so it only lands right
    /// once the tool is parented to bottom_tray again.
    /// </summary>
    public Vector3 returnPosition;
	private ToolsManager_knee _toolsmanager;

    public GameObject lower_bonepiece;
    public GameObject upper_bonepiece;
    public GameObject upper_bonecut;
    /// <summary>
    /// Resources path prefix; CutterAnimation_E appends the digits 2 to 6, so sprites with those
    /// names must be loadable from Resources.
    /// </summary>
    public string cutter_location;
    private Image cutter;

    /// <summary>
    /// Enabled only at the end of GrinderAnimation_1, which is what opens the upper site after the
    /// lower cut.
    /// </summary>
    public Collider2D coll_upper;
    public GameObject hint_lower;
    public GameObject hint_upper;

    /// <summary>
    /// Set by the lower hit; BeginDrag reads it to pick which hint to show.
    /// </summary>
    private bool isLowerCollided;

    public ParticleSystem boneParticles;

    private bool canMove;

	void Start () {

		tray_img = gameObject.GetComponent<Image> ();
		// The first child is the tool shown while dragging; its own first child holds the cutter
		// Image whose sprite is animated.
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		// Whatever parents the tool at Start is taken as the tray that GrinderBack reparents to.
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsmanager = FindObjectOfType<ToolsManager_knee> ();
        cutter = moving_tool.transform.GetChild(0).GetComponent<Image>();
	}

    void OnTriggerEnter2D (Collider2D collider){
        if (collider.name == "GrinderCollider_lower")           //Lower Grinder
        {
			// Untagged locks the tool for the drag handlers, and nothing in this class sets the
			// tag back.
			gameObject.tag = "Untagged";
            // Turning off the site's box collider keeps the same site from firing again.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            // Reparenting first makes the local move and rotate targets below relative to the
            // site.
            gameObject.transform.parent = collider.transform;
            

            iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(40f,-55f,0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject,iTween.Hash("z",90, "time",0.2f, "islocal",true, "easetype", iTween.EaseType.easeInOutSine));
            // The cycle starts after 0.02 s and repeats every 0.5 s. Each call runs a 0.5 s run of
            // five sprite frames, so the cycles play back to back until CancelInvoke.
            InvokeRepeating("CutterAnimation", 0.02f, 0.5f);
            StartCoroutine(GrinderAnimation_1());
            isLowerCollided = true;
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            // EndDrag skips the untagged tool, so its hint and collider are turned off here.
            hint_lower.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
        }

        if (collider.name == "GrinderCollider_upper")           //Upper Grinder
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;
            

            iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-48, -30, 0), "time",0.2f,"islocal",true, "easetype", iTween.EaseType.linear));
            InvokeRepeating("CutterAnimation", 0.02f, 0.5f);
            StartCoroutine(GrinderAnimation_2());
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;
            hint_upper.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
        }
    }

    IEnumerator GrinderAnimation_1()
    {
        boneParticles.Play();
        SoundController._SC.PlayLaserSound();

        yield return new WaitForSeconds(1f);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(210, -50, 0), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));

        // 0.61 s is just over the 0.6 s sweep to x 210, so the sweep has ended before the sound
        // stops.
        yield return new WaitForSeconds(0.61f);
        
        SoundController._SC.StopLaserSound();

        CancelInvoke("CutterAnimation");
        moving_tool.GetComponent<TweenScale>().enabled = false;

        // The cut piece hops to local y 5, keeping its x, with an overshooting ease.
        iTween.MoveTo(lower_bonepiece, iTween.Hash("position", new Vector3(lower_bonepiece.transform.localPosition.x ,5 ,0), "time", 0.2f, "islocal", true, "easetype",iTween.EaseType.easeInOutBack));

        yield return new WaitForSeconds(0.3f);

        // Reparenting to the scene root detaches the piece from the bone, so the later local x of
        // 500 is measured in root space.
        lower_bonepiece.transform.parent = lower_bonepiece.transform.root;
        

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(lower_bonepiece, iTween.Hash("x" , 500, "time", 0.2f, "islocal", true));

        yield return new WaitForSeconds(0.2f);
        // Enabling the upper site only here is what forces the lower-then-upper order.
        coll_upper.enabled = true;
        GrinderBack();
        boneParticles.Stop();
    }

    IEnumerator GrinderAnimation_2()
    {
        boneParticles.Play();
        SoundController._SC.PlayLaserSound();

        yield return new WaitForSeconds(1f);

        // The upper cut traces a local path: down to y -110, turn to 90 while stepping to x 0,
        // sweep to x 150, turn back to 0 at x 195, then rise to y -25. Each wait equals the tween
        // time or exceeds it by 0.01 s.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-48,-110,0), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.6f);

        iTween.RotateTo(this.gameObject, iTween.Hash("z", 90, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, -110, 0), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.21f);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(150, -110, 0), "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.81f);

        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(195, -110, 0), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));

        // Negating the x scale mirrors the tool for the return leg; the z scale becomes 0.
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * -1, gameObject.transform.localScale.y, 0);

        yield return new WaitForSeconds(0.21f);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(195, -25, 0), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.6f);

        SoundController._SC.StopLaserSound();
        boneParticles.Stop();
        CancelInvoke("CutterAnimation");
        moving_tool.GetComponent<TweenScale>().enabled = false;

        // Showing the cut image and hiding its parent's image switches the bone to its cut look
        // before the piece is lifted away.
        upper_bonecut.GetComponent<Image>().enabled = true;
        upper_bonecut.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        
        yield return new WaitForSeconds(0.2f);

        iTween.MoveTo(upper_bonepiece, iTween.Hash("y", -20, "time", 0.2f, "islocal", true));

        yield return new WaitForSeconds(0.5f);

        upper_bonepiece.transform.parent = upper_bonepiece.transform.root;
        iTween.MoveTo(upper_bonepiece, iTween.Hash("x", 500, "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.3f);

        GrinderBack();
    }

    void GrinderBack()
    {
		// Reparenting first makes the tray-local returnPosition the target of the local tweens.
		gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        // ChangeImages fires as the 0.25 s return ends, and TrayBack runs on the tools manager
        // 0.05 s after that.
        Invoke("ChangeImages", 0.25f);
		_toolsmanager.Invoke ("TrayBack", 0.3f);
    }

    void CutterAnimation()
    {
        // TweenScale is turned on again each cycle because both animations turn it off after
        // cancelling the cycle.
        moving_tool.GetComponent<TweenScale>().enabled =true;
        StartCoroutine(CutterAnimation_E());
    }

    IEnumerator CutterAnimation_E()
    {
        // Five frames at 0.1 s each make one cycle last 0.5 s, the repeat interval.
        for(int i = 2;i<=6;i++)
        {
            yield return new WaitForSeconds(0.1f);
            cutter.GetComponent<Image>().sprite = Resources.Load<Sprite>(cutter_location + i);
        }
    }


	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
            tray_img.enabled = false;
			moving_tool.SetActive (true);
            
            if (!isLowerCollided)
            {
                hint_lower.SetActive(true);
            }
            else
            {
                hint_upper.SetActive(true);
            }

            // The tool's collider is on only while dragging; EndDrag and a site hit both turn it
            // off.
            GetComponent<Collider2D>().enabled = true;
            canMove = true;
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
            GetComponent<Collider2D>().enabled = false;
            canMove = false;
            // ChangeImages at 0.21 s, just before the 0.25 s return ends, swaps the dragged tool
            // back to the tray image.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", 0.21f);

            hint_lower.SetActive(false);
            hint_upper.SetActive(false);
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
    }
}
