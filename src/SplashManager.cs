/*
 * On first launch it turns on the music and effects flags, then it loads the scene at build index
 * 1 after 3.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {

	void Start () {
		// The launched flag is stored last, so later starts skip this block and keep the player's
		// sound choices.
		if (!MyUtils.GetBool (MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME)) {
			MyUtils.SetBool (MyConstants.KEY_SOUND, true);
			MyUtils.SetBool (MyConstants.SFX_KEY_SOUND, true);
			MyUtils.SetBool (MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME, true);
		}
		Invoke ("ChangeScene",3.5f);
	}

	public void ChangeScene(){
		SceneManager.LoadScene (1);
	}
}
