/*
 * Handles the tube tool: it is dragged to TubeCollider, then the machine's button is pressed. A
 * hit locks and parks the tool under the collider and tags moving_tool MoveToolTag, the gate that
 * StartMachine checks. StartMachine clears that tag, so it runs only once. TubeAnimation then
 * plays the suction: it fades blood in, scales the bulb and slides the pointer. After 2 s it calls
 * TubeBack, which returns the tool to the tray and asks ToolsManager_2 for TrayBack. Dragging
 * before the hit works as in the other tray tools.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class G2_D_Tube : MonoBehaviour {

    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;

    public Vector3 returnPosition;
    ToolsManager_2 _toolsmanager;

    public GameObject pointer, on_button,bulb;
    public Image blood;

    public GameObject hint, hint_2;

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();

        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;

        _toolsmanager = FindObjectOfType<ToolsManager_2>();

        
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if( collider.name == "TubeCollider")
        {
            gameObject.tag = "Untagged";
            gameObject.transform.parent = collider.transform;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            moving_tool.GetComponent<Image>().enabled = false;
            // While the tool sits in the collider, the moving tool's own image is hidden and its
            // first child is shown in its place.
            moving_tool.transform.GetChild(0).gameObject.SetActive(true);
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-177f,-171f,0f), "time", 0.25, "islocal", true));
            moving_tool.tag = "MoveToolTag";

            hint.SetActive(false);
            hint_2.SetActive(true);
        }
    }

    public void StartMachine()
    {
        if(moving_tool.tag != "Untagged")
        {
            moving_tool.tag = "Untagged";
            on_button.GetComponent<Image>().enabled = false;
            on_button.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(TubeAnimation());

            hint_2.SetActive(false);
        }
    }

    IEnumerator TubeAnimation()
    {
        // Alpha is set to 0 with zero duration before the image is enabled. This keeps the blood
        // from showing at full opacity for a frame before the fade-in.
        blood.CrossFadeAlpha(0f,0f, false);
        blood.enabled = true;
        SoundController._SC.PlaySuckSound();

        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(bulb, iTween.Hash("scale", Vector3.one ,"time", 0.1,"islocal", true, "easetype", iTween.EaseType.linear));
        bulb.GetComponent<Animator>().enabled = true;
        blood.CrossFadeAlpha(1,2f,false);
        // The pointer slides to local x 15 over 1.5 s, finishing before TubeBack runs at the 2.1 s
        // mark.
        iTween.MoveTo(pointer, iTween.Hash("x", 15,"time", 1.5f ,"islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(2f);
        SoundController._SC.stopSuckSound();
        TubeBack();

        // The fade-out starts after TubeBack, so the blood fades over 2 s while the tool is
        // already moving back.
        blood.CrossFadeAlpha(0f,2,false);
    }

    void TubeBack()
    {
        SoundController._SC.particlesEffect();
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        // Rotation is tweened back to local z 0 along with the position, over the same 0.25 s.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.25, "islocal", true));
        Invoke("ChangeImages", 0.25f);

        _toolsmanager.Invoke("TrayBack", 0.3f);
    }

    public void BeginDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            tray_img.enabled = false;
            moving_tool.SetActive(true);
            hint.SetActive(true);
        }
    }

    public void Drag()
    {
        if(gameObject.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y,10f));           
        }
    }

    public void EndDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            Invoke("ChangeImages", 0.21f);
            hint.SetActive(false);
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
