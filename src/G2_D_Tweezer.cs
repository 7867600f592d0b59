/*
 * Handles the tweezer tool, which picks up a bone and carries it to the hand tray. Before the
 * pickup it drags like the other tray tools. On reaching TweezerCollider it closes, takes the bone
 * as a child and is locked by the Untagged tag. Half a second later ChangeTag tags moving_tool
 * MoveToolTag and moves the tweezer under hand_tray, and from then on Update makes it follow the
 * pointer without a drag. Touching hand_tray stops the following and tweens the tweezer into
 * place. TweezerBack then reverses the hand tray tween and calls TrayBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class G2_D_Tweezer : MonoBehaviour {

    GameObject bottom_tray;
    Image tray_img;
    GameObject moving_tool;

    public Vector3 returnPosition;
    ToolsManager_2 _toolsmanager;

    GameObject tweezer_closed;

    public GameObject bone, hand_tray;

    public GameObject hint;

    Vector3 mousePosition;

    // Start is called before the first frame update
    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();

        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
        _toolsmanager = FindObjectOfType<ToolsManager_2>();

        tweezer_closed = moving_tool.transform.GetChild(0).gameObject;

        
    }

    public float moveSpeed = 0.05f;

    // Update is called once per frame
    void Update()
    {
        // Input.mousePosition has z 0, so this converts at depth 0 and then overwrites z with 10
        // in world space. Drag instead passes 10 as the camera distance.
        if(moving_tool.tag == "MoveToolTag")
        {
            mousePosition = Input.mousePosition;
            
		    mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            gameObject.transform.position = new Vector3(mousePosition.x, mousePosition.y, 10f);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if( collider.name == "TweezerCollider")
        {
            gameObject.tag = "Untagged";
            collider.GetComponent<BoxCollider2D>().enabled = false;
            moving_tool.GetComponent<Image>().enabled = false;
            tweezer_closed.SetActive(true);
            gameObject.transform.parent = collider.transform;
            // The anchored position is set at once. After a 0.2 s delay, the tween moves it 10
            // units down to (-20,-100,0) over 0.1 s.
            gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-20f,-90f,0f);
            // Parenting the bone to the closed tweezer makes it travel with the tweezer. Its local
            // z is then zeroed to keep it in the tweezer's plane.
            bone.transform.parent = tweezer_closed.transform;
        
            bone.transform.localPosition = new Vector3(bone.transform.localPosition.x,bone.transform.localPosition.y, 0);
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-20f,-100f,0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", 0.2f));

            Invoke("ChangeTag",0.5f);

            hint.SetActive(false);
            SoundController._SC.PlayBoneCollision();
        }       
        else if(collider.name == "hand_tray")
        {
            print("Hand tray collision");
            // Clearing this tag stops Update from following the pointer, so the tween can place
            // the tweezer at (-90,62,0), turned to z 312.
            moving_tool.tag = "Untagged";
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-90f,62f,0f),"time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", 312, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            Invoke("TweezerBack", 0.4f);

            SoundController._SC.PlayMetalSound();
        }
        
    }

    void ChangeTag()
    {
        moving_tool.tag = "MoveToolTag";
        hand_tray.GetComponent<TweenPosition>().enabled = true;
        gameObject.transform.parent = hand_tray.transform;
    }

    void TweezerBack()
    {
        hand_tray.GetComponent<TweenPosition>().PlayReverse();
        _toolsmanager.Invoke("TrayBack",0.2f);
    }


    public void BeginDrag()
    {
        if(gameObject.tag != "Untagged")
        {
            hint.SetActive(true);
            tray_img.enabled = false;
            moving_tool.SetActive(true);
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
            hint.SetActive(false);
            Invoke("ChangeImages", 0.21f);
        }
    }
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
