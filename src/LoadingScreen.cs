/*
 * Adds 0.01 to the bar's fill every 0.05 s after a 1 s delay, so the bar is full about 6 s after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {

	public Image bar;

	void Start(){
		InvokeRepeating ("LoadBar",1f,0.05f);
	}

	void LoadBar(){
		bar.fillAmount += 0.01f;
	}
}
