/*
 * Starts from Start and loops the character image back and forth through its sprites forever,
 * holding each frame for speed seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuCharacterAnim : MonoBehaviour 
{
	public Image character;
	public Sprite[] sprites;
	public float speed = 0.1f;
	private bool isReverse= true;
	void Start () 
	{
		StartCoroutine (CharacterAnimation ());
	}
	
	private IEnumerator CharacterAnimation() 
	{
		while(true)
		{
			// Index 0 is never shown; with four sprites the order is 1,2,3,3,2,1,1,2,3…, so each
			// end frame shows twice in a row.
			for(int i =1 ;i < sprites.Length ; i++)
			{
				character.sprite = sprites[i];
				yield return new WaitForSeconds(speed);
			}
			for(int i =sprites.Length-1 ;i >= 1 ; i--)
			{
				character.sprite = sprites[i];
				yield return new WaitForSeconds(speed);
			}
		}
	}
}
