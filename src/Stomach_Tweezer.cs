/*
 * Makes the tweezer pick up an object in the Stomach or BloodCount scene. On touching a
 * TweezerCollideTag collider, it takes the object as a child, hides the object's sprites and shows
 * one of two closed-tweezer children of tweezer_open. It then brings in the hand tray and follows
 * the pointer while isCollided holds. TweezerBack waits one second, stops the following and has
 * MoveTool start ToolBack.
 */
using UnityEngine;
using System.Collections;

public class Stomach_Tweezer : MonoBehaviour 
{
	public float moveSpeed = 0.05f;
	public SpriteRenderer tweezer_open;
	private bool isCollided;
	private Vector3 mousePosition;
	private Stomach_HandTray _tray;
	private GameObject moving_tool;
	private ToolsManager _toolsManager;
	private MoveTool _moveTool;
	void Start () 
	{
		_tray = FindObjectOfType<Stomach_HandTray> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		_toolsManager = FindObjectOfType<ToolsManager> ();
		_moveTool = gameObject.GetComponent<MoveTool> ();
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		// Both branches run the same steps; they differ only in the scene name and in which
		// collider name picks child 0.
		if(collider.tag =="TweezerCollideTag" && Application.loadedLevelName == "Stomach")
		{
			print ("Tweezer Collision");
			gameObject.tag = "Untagged";
			// Disabling the dragged child's collider and the object's collider stops further
			// pickups until the tool is reset.
			moving_tool.GetComponent<BoxCollider2D>().enabled = false;
			collider.enabled = false;
			collider.GetComponent<SpriteRenderer>().enabled = false;
			// Parenting the object to the tweezer makes it travel with the tweezer as Update moves
			// it.
			collider.transform.parent = gameObject.transform;
			collider.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			tweezer_open.enabled = false;
			// A collider named fish shows child 0 of tweezer_open; any other name shows child 1.
			if(collider.name =="fish")
			{
				tweezer_open.transform.GetChild (0).gameObject.SetActive(true);
			}
			else
			{
				tweezer_open.transform.GetChild (1).gameObject.SetActive(true);
			}
			// Setting isCollided switches Update to pointer-following.
			isCollided = true;
			_tray.BringTray ();
			SoundController._SC.PlayBoneCollision();
		}
		if(collider.tag =="TweezerCollideTag" && Application.loadedLevelName == "BloodCount")
		{
			print ("Tweezer Collision");
			gameObject.tag = "Untagged";
			moving_tool.GetComponent<BoxCollider2D>().enabled = false;
			collider.enabled = false;
			collider.GetComponent<SpriteRenderer>().enabled = false;
			collider.transform.parent = gameObject.transform;
			collider.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			tweezer_open.enabled = false;
			if (collider.name == "purple1")
			{
				tweezer_open.transform.GetChild (0).gameObject.SetActive(true);
			}
			else
			{
				tweezer_open.transform.GetChild (1).gameObject.SetActive(true);
			}
			isCollided = true;
			_tray.BringTray ();
			SoundController._SC.PlayBoneCollision();
		}
	}
	
	public IEnumerator TweezerBack() 
	{
		yield return new WaitForSeconds(1f);
		isCollided = false;
		// ToolBack is started by string name, so the compiler won't catch a rename of that
		// coroutine.
		_moveTool.StartCoroutine("ToolBack" , 0.1f);
	}
	
	void Update () 
	{
		// Runs every frame while holding, so the tweezer tracks the pointer without a drag event.
		if(isCollided)
		{
			mousePosition = Input.mousePosition;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
			// Only x and y follow the pointer; z is forced to 10 each frame.
			gameObject.transform.position = new Vector3(mousePosition.x , mousePosition.y , 10f);
		}
	}
}
