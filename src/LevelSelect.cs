/*
 * Starts menu music, hides the first child once the saved flag named by prefCheck is true, and
 * passes chosen levels to the select manager's popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSelect : MonoBehaviour {

	public string prefCheck;
	public int targetAmbulanceIndex;
	public SelectManager _selectManager;

	// Use this for initialization
	void Start () {
		SoundController._SC.PlayMainMenuMusic ();
		if (MyUtils.GetBool (prefCheck)) {
			transform.GetChild (0).gameObject.SetActive (false);
		}

	}

	public void selectLevel(int level)
	{
		_selectManager.OpenPopup (level);
	}

}
