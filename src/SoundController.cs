/*
 * Holds one persistent set of audio sources for the whole game, reached through the static _SC.
 * The two music tracks are gated by the KEY_SOUND flag and the effects by SFX_KEY_SOUND. Each
 * music play method stops the other track before starting its own, so switching tracks through
 * them does not layer the two. Stop methods skip the flag checks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour {

	public static SoundController _SC;

	public AudioSource _MainMenuBG;
	public AudioSource _bgMusic;
	/// <summary>
	/// Effect sources are assigned in the inspector. Each one is started by a single method that
	/// first checks SFX_KEY_SOUND, except bpClick.
	/// </summary>
	public AudioSource _particlesEffect;
	public AudioSource _heartbeat;

	public AudioSource _liquidPourToFlaskkSound;
	public AudioSource _BtnButtonTap;
	public AudioSource _bandageSound;
	public AudioSource _characterSelection;
	public AudioSource _cottonBudRubbingSound;
	public AudioSource _medicine;
	public AudioSource _oxygenMask;
	public AudioSource _popupWoosh;
	public AudioSource _settingsButtonClicked;
	public AudioSource _goodJob;
	public AudioSource _finalDoneButton;
	public AudioSource _scissorCutting;
	public AudioSource _injectionInsertSound;
	public AudioSource _pyodine;
	public AudioSource _stitchesSound;
	public AudioSource _weldoneButtonTap;
	public AudioSource _toolbeginSound;
	public AudioSource _screwTight;
	public AudioSource bpClick;

	public AudioSource _collisionSound;
	public AudioSource _jhilriwhoosh;
	public AudioSource _plierCut;
	public AudioSource _metalCollision;
	public AudioSource _laser;
	public AudioSource _skinremove;
	public AudioSource _toolFound;
	public AudioSource _popupDown;
	public AudioSource _alarmSound;
	public AudioSource _ambulancemoving;
	public AudioSource _accident;
	public AudioSource _playTap;
	public AudioSource _ambSiren;
	public AudioSource _boneCollision;
	public AudioSource _dropperSound;
	public AudioSource _current;
	public AudioSource _drill;
	public AudioSource _suck;
	public AudioSource _spray;
	public AudioSource _mobilebutton;
	public AudioSource _SwithcOn;

	void Awake() {
		// This runs before the duplicate check, so every SoundController that wakes switches
		// effects back on, including one that is about to be destroyed.
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND,true);

		// The first instance survives scene loads and becomes _SC, and copies placed in later
		// scenes remove themselves at once.
		if (_SC == null) {
				DontDestroyOnLoad (this);

				_SC = this;
		}else if(_SC != this) {
				DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// These methods only write the flag; effects that are already playing keep playing.
	/// </summary>
	public void DisableSFXsound()
	{
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND,false);
	}

	public void EnableSFXsound()
	{
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND,true);
	}

	/// <summary>
	/// The gameplay track is stopped even when KEY_SOUND is false, so this call always silences
	/// _bgMusic.
	/// </summary>
	public void PlayMainMenuMusic()
	{
		StopBgMusic ();
		// The isPlaying check keeps a scene reload from restarting a track that is already
		// running.
		if (MyUtils.GetBool(MyConstants.KEY_SOUND) && !_MainMenuBG.isPlaying) {
			_MainMenuBG.Play();
		}
	}
	public void StopMainMenuMusic()
	{
		_MainMenuBG.Stop();
	}
	/// <summary>
	/// Mirror of PlayMainMenuMusic: the menu track is stopped unconditionally before the gated
	/// start.
	/// </summary>
	public void PlayBgMusic()
	{
		StopMainMenuMusic ();
		if (MyUtils.GetBool(MyConstants.KEY_SOUND) && !_bgMusic.isPlaying) {
			_bgMusic.Play();
		}
	}
	public void StopBgMusic()
	{
		_bgMusic.Stop();
	}
	/// <summary>
	/// Plays regardless of SFX_KEY_SOUND.
	/// </summary>
	public void ClickBP()
	{
		bpClick.Play ();
	}
	/// <summary>
	/// Clears KEY_SOUND as well as stopping both tracks, so later play calls stay silent until the
	/// flag is set again.
	/// </summary>
	public void DisableBgMusic()
	{
		MyUtils.SetBool(MyConstants.KEY_SOUND,false);
		_bgMusic.Stop();
		_MainMenuBG.Stop ();
	}
	public void particlesEffect(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_particlesEffect.Play ();
		}
	}
	/// <summary>
	/// Plays _BtnButtonTap. PlayButtonTap further down plays the separate _playTap source, and that
	/// is the one the other scripts here call.
	/// </summary>
	public void PlayButtonTapSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_BtnButtonTap.Play ();
		}
	}

	public void PlayBandageSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_bandageSound.Play ();
		}
	}
	public void PlayHeartBeat(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_heartbeat.Play ();
		}
	}
	/// <summary>
	/// Stop methods skip the flag check, so a sound started before effects were disabled can still
	/// be cut off.
	/// </summary>
	public void StopHeartBeat(){
		_heartbeat.Stop ();
	}
	public void PlayCharacterSelectionSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_characterSelection.Play ();
		}
	}
	public void PlayCottonBudrubbingSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_cottonBudRubbingSound.Play ();
		}
	}
	public void PlayMedicineSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_medicine.Play ();
		}
	}
	public void PlayOxygenMaskSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_oxygenMask.Play ();
		}
	}
	public void StopOxygenMaskSound(){
		_oxygenMask.Stop ();
	}
	/// <summary>
	/// ToolsManager_knee calls this method and PlayGoodJobSound by name through Invoke, so renaming
	/// either one breaks those calls without a compile error.
	/// </summary>
	public void PlayPopupWooshSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_popupWoosh.Play ();
		}
	}
	public void PlaySettingButtonClickedSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_settingsButtonClicked.Play ();
		}
	}
	public void PlayGoodJobSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_goodJob.Play ();
		}
	}
	public void PlayFinalDoneButtonSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_finalDoneButton.Play ();
		}
	}

	public void PlayScissorCuttingSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_scissorCutting.Play ();
		}
	}
	public void StopScissorCuttingSound(){
		_scissorCutting.Stop ();
	}
	public void PlayInjectionInsertSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_injectionInsertSound.Play ();
		}
	}

	public void PlayPyodineSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_pyodine.Play ();
		}
	}

	public void PlayStitchesSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_stitchesSound.Play ();
		}
	}

	public void PlayWeldoneButtonTapSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_weldoneButtonTap.Play ();
		}
	}

	public void PlayToolBeginSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_toolbeginSound.Play ();
		}
	}

	public void PlayScrewTightSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_screwTight.Play ();
		}
	}

	public void PlayCollisionSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_collisionSound.Play ();
		}
	}

	public void PlayJhilriSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_jhilriwhoosh.Play ();
		}
	}

	public void PlayPlierCutSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_plierCut.Play ();
		}
	}

	public void PlayMetalSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_metalCollision.Play ();
		}
	}

	public void PlayLaserSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_laser.Play ();
		}
	}
	public void StopLaserSound(){
		_laser.Stop ();
	}

	public void PlaySkinRemoveSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_skinremove.Play ();
		}
	}

	public void PlayToolFound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_toolFound.Play ();
		}
	}

	public void PlayPopupDown(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_popupDown.Play ();
		}
	}

	public void PlayAlarm(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_alarmSound.Play ();
		}
	}

	/// <summary>
	/// PlayAmbulane and StopAmbulance share the _ambulancemoving source.
	/// </summary>
	public void PlayAmbulane(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_ambulancemoving.Play ();
		}
	}

	public void PlayAccident(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_accident.Play ();
		}
	}
	public void StopAmbulance(){
		_ambulancemoving.Stop ();
	}

	/// <summary>
	/// Scene scripts call this for button taps. It is silent while SFX_KEY_SOUND is false.
	/// </summary>
	public void PlayButtonTap(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_playTap.Play ();
		}
	}

	public void PlayAmbSiren(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_ambSiren.Play ();
		}
	}

	public void PlayBoneCollision(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_boneCollision.Play ();
		}
	}

	public void PlayDropperSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_dropperSound.Play ();
		}
	}

	public void PlayCurrentSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_current.Play ();
		}
	}

	public void PlayDrillSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_drill.Play ();
		}
	}

	public void stopDrillSound(){
		_drill.Stop ();
	}

	public void PlaySuckSound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_suck.Play ();
		}
	}

	public void stopSuckSound(){
		_suck.Stop ();
	}

	public void PlaySpraySound(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_spray.Play ();
		}
	}

	public void PlayMobileButton(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_mobilebutton.Play ();
		}

	}

	public void PlaySwitchOn(){
		if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND)) {
			_SwithcOn.Play ();
		}
	}
}
