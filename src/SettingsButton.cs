/*
 * Runs a settings widget with iTween. The settings button pops and toggles a fold-out of the home
 * and music buttons. The music button flips the KEY_SOUND flag and the matching music track. The
 * remaining buttons load scenes or open the store page. Both music icons are loaded from Resources
 * paths set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsButton : MonoBehaviour {

	public GameObject setting;
	public GameObject home;
	public GameObject music;
	public GameObject rate;

	//mute unmute icon 
	private Sprite musicOnSprite;
	private Sprite musicOffSprite;
	private Image musicBtnImage;
	public string musicOnLocation;
	public string musicOffLocation;
	/// <summary>
	/// Base scale of the settings button, captured in Start. The closing pop animates back to this
	/// scale.
	/// </summary>
	Vector3 setting_size;

	public float home_offset;
	public float music_offset;
	public float rate_offset;

	private bool settingClick;

	void Start(){
		musicOnSprite = Resources.Load<Sprite> (musicOnLocation);
		musicOffSprite = Resources.Load<Sprite> (musicOffLocation);

		musicBtnImage = music.GetComponent<Image>();
		musicOnSprite = Resources.Load<Sprite> (musicOnLocation);
		musicOffSprite = Resources.Load<Sprite> (musicOffLocation);
		// The off sprite is the default, and the check below swaps in the on sprite when KEY_SOUND
		// is set, so the icon matches the stored setting on every scene load.
		musicBtnImage.sprite = musicOffSprite;

		//set image at start of scene
		if(MyUtils.GetBool(MyConstants.KEY_SOUND)){
			musicBtnImage.sprite = musicOnSprite;
		}
		else if(!MyUtils.GetBool(MyConstants.KEY_SOUND)){
			musicBtnImage.sprite = musicOffSprite;
		}
		setting_size = new Vector3(setting.transform.localScale.x,setting.transform.localScale.y,1);
	}

	public void SettingButtonClick(){
		SoundController._SC.PlaySettingButtonClickedSound ();
		// settingClick records whether the fold-out is open. Each click flips it and runs the
		// matching open or close animation.
		if(!settingClick){
			// The button stays disabled until EnableSettingsButton runs 0.5 s later, so clicks
			// made during the animation are ignored.
			setting.GetComponent<Button> ().interactable = false;
			settingClick = true;

			Vector3 setting_size = new Vector3(setting.transform.localScale.x,setting.transform.localScale.y,1);

			// The pop grows the button by 0.1 on each axis over 0.2 s, then the delayed tween
			// returns it to base. For example, a scale of 1 goes to 1.1 and back to 1.
			iTween.ScaleTo(setting , iTween.Hash("scale",new Vector3(setting_size.x + 0.1f,setting_size.y + 0.1f,1),
				"time",0.2f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			iTween.ScaleTo(setting , iTween.Hash("scale",setting_size,
				"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear,"delay",0.21f));

			// The buttons spring out to their inspector offsets on local y over 1 s, which
			// outlasts the 0.5 s lockout.
			iTween.MoveTo (home, iTween.Hash("position",new Vector3(0,home_offset,0),"time",1,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo (music, iTween.Hash("position",new Vector3(0,music_offset,0),"time",1,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));

			Invoke ("EnableSettingsButton",0.5f);
		}else{

			setting.GetComponent<Button> ().interactable = false;
			settingClick = false;

			iTween.ScaleTo(setting , iTween.Hash("scale",new Vector3(setting_size.x + 0.1f,setting_size.y + 0.1f,1),
				"time",0.2f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			iTween.ScaleTo(setting , iTween.Hash("scale",setting_size,
				"time",0.1f,"islocal",true,"easetype",iTween.EaseType.linear,"delay",0.21f));

			// Closing pulls both buttons back to the local origin in 0.5 s.
			iTween.MoveTo (home, iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
			iTween.MoveTo (music, iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInBack));

			Invoke ("EnableSettingsButton",0.5f);
		}
	}

	public void EnableSettingsButton(){
		setting.GetComponent<Button> ().interactable = true;
	}

	public void MusicBtnClick(){
		SoundController._SC.PlayButtonTap ();
		if (MyUtils.GetBool (MyConstants.KEY_SOUND)) {
			musicBtnImage.sprite = musicOffSprite;
			SoundController._SC.StopBgMusic ();
			SoundController._SC.StopMainMenuMusic ();
			MyUtils.SetBool (MyConstants.KEY_SOUND, false);
		} else if (!MyUtils.GetBool (MyConstants.KEY_SOUND)) {
			musicBtnImage.sprite = musicOnSprite;
			// The flag is set before playing because PlayMainMenuMusic and PlayBgMusic start a
			// track only when KEY_SOUND is true.
			MyUtils.SetBool (MyConstants.KEY_SOUND, true);
			// SelectionScreen and MainMenu get the menu track, and every other scene gets the
			// gameplay track.
			if (Application.loadedLevelName == "SelectionScreen" || Application.loadedLevelName == "MainMenu") {
				SoundController._SC.PlayMainMenuMusic ();
			} else {
				SoundController._SC.PlayBgMusic ();
			}
		}
	}

	public void HomeButtonClick(string scene){
		SoundController._SC.PlayButtonTap ();
		SceneManager.LoadScene (scene);
	}
	public void Mainmenu(){
		SceneManager.LoadScene ("MainMenu");
	}

	public void RateButtonClick(){
		SoundController._SC.PlayButtonTap ();
		// Unlike RatePopup.RateNow, this does not set RATECLICKED, so the rate prompt can still
		// appear later.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.syrinia.life.saving.hospital");
	}
}
