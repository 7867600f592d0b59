/*
 * Runs the eye-drop step on a dropper that is already placed. Each press plays one drop: the drop
 * grows, falls, and fades out, and the pearl sprite fades a little more. After the second drop the
 * dropper returns to its tray. It then triggers finish particles, a switch back to the character
 * scene, and the next tool. The tag "Untagged" blocks presses while a drop is playing.
 */
using UnityEngine;
using System.Collections;

public class Eye_DropperClick : MonoBehaviour 
{
	void Start()
	{
		// The pearl's colour is captured once and kept between drops, so its alpha keeps falling
		// across both drops instead of restarting.
		pearl_color = pearl.color;
		// The tray sprite is the parent's SpriteRenderer; DropperBack reparents to its transform
		// and shows it.
		tray_dropper = gameObject.transform.parent.GetComponent<SpriteRenderer>();
		_swtichScene = FindObjectOfType<SwitchScene>();
		_toolsManager = FindObjectOfType<ToolsManager>();
	}

	public GameObject dropper_pressed,drop;
	public SpriteRenderer pearl;
	int drop_no = 0;
	public Vector3 dropPos;
	Color pearl_color;

	SpriteRenderer tray_dropper;

	SwitchScene _swtichScene;
	ToolsManager _toolsManager;
 
	void OnMouseDown()
	{
		if(gameObject.tag != "Untagged")
		{
			StartCoroutine(PutDrop());
			gameObject.tag = "Untagged";
		}
	}

	/// <summary>
	/// Runs whatever the tag is, so the pressed sprite is always replaced by the normal one on
	/// release.
	/// </summary>
	void OnMouseUp()
	{
		
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		dropper_pressed.SetActive(false);
	}


	IEnumerator PutDrop()
	{
		SoundController._SC.PlayDropperSound();
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		dropper_pressed.SetActive(true);
		iTween.ScaleTo(drop, iTween.Hash("scale",Vector3.one,"time",0.2f,"islocal",true));
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(drop,iTween.Hash("y",-1.45f,"time",0.05f,"islocal",true));
		yield return new WaitForSeconds(0.06f);
		Color drop_color = drop.GetComponent<SpriteRenderer>().color;
		// Ten steps of 0.1 alpha every 0.1 s: from alpha 1 the drop reaches 0 after about 1 s.
		for(int i=0;i<10;i++)
		{
			drop_color.a -= 0.1f;
			drop.GetComponent<SpriteRenderer>().color = drop_color;
			yield return new WaitForSeconds(0.1f);
		}
		// Five steps of 0.1 per drop: from alpha 1 the pearl is at 0.5 after the first drop and 0
		// after the second.
		for(int i=0;i<5;i++)
		{
			pearl_color.a -= 0.1f;
			pearl.color = pearl_color;
			yield return new WaitForSeconds(0.1f);
		}
		// Resets the drop to its start position, zero scale and opaque white so the next press
		// starts from the same state.
		drop.transform.localPosition = dropPos;
		drop.transform.localScale = Vector3.zero;
		drop.GetComponent<SpriteRenderer>().color = Vector4.one;
		drop_no++;
		// Re-tagging allows another press; after the second drop the tag stays "Untagged", so no
		// third drop can start.
		if(drop_no != 2)
		{
			gameObject.tag = "MoveToolTag";
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(DropperBack());
			_toolsManager.PlayFinishParticles(GameObject.Find("broken_boil"),Vector3.zero);
		}
	}

	/// <summary>
	/// Returns to local zero under the tray over 0.25 s, then shows the tray sprite and hides its
	/// own. The character scene is switched with a 0.5 s delay, and ToolsManager moves on 1 s
	/// later.
	/// </summary>
	IEnumerator DropperBack()
	{
		gameObject.transform.parent = tray_dropper.transform;
		iTween.MoveTo(gameObject,iTween.Hash("position",Vector3.zero,"time",0.25f,"islocal",true));

		yield return new WaitForSeconds(0.25f);
		tray_dropper.enabled = true;
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		_swtichScene.StartCoroutine("SwitchToCharScene",0.5f);
		yield return new WaitForSeconds(1);
		_toolsManager.ToolOut();
	}

}
