/*
 * Drives the main menu: on start it plays menu music, shows a banner ad and slides three option
 * panels to the origin, the first one a second after the others. Play runs a timed fade, loading
 * screen and ad sequence before loading SelectionScreen. The other buttons open external pages,
 * with rate and more waiting 0.3 s after the tap sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ManagerScript : MonoBehaviour
{
    public GameObject[] options;

    public GameObject LoadingScreen;
    void Start()
    {
        SoundController._SC.PlayMainMenuMusic();
        AdsController._ads.SHOW_BANNER();
        MoveToOptions(options[1]);
        MoveToOptions(options[2]);

        Invoke("PlayOpt", 1f);
    }


    void PlayOpt()
    {
        MoveToOptions(options[0]);
    }


    void MoveToOptions(GameObject opt)
    {
        iTween.MoveTo(opt, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }


    public void PlayClicked()
    {
        Exit.stopAtLoading = true;

        SoundController._SC.PlayButtonTapSound();
        StartCoroutine(ChangeScene());
    }


    IEnumerator ChangeScene()
    {
        Fade._Fade.FadeInFadeOut();
        // The total wait is 1 + 2 + 4 + 1 = 8 s before SelectionScreen loads, and the two fades
        // bracket the loading screen and the ad.
        yield return new WaitForSeconds(1f);
        this.LoadingScreen.SetActive(true);
        yield return new WaitForSeconds(2f);
        AdsController._ads.SHOW_LOADING_1_AD();
        yield return new WaitForSeconds(4f);
        Fade._Fade.FadeIn();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("SelectionScreen");
    }



    public void PrivacyClicked()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }


    public void RateClicked()
    {
        SoundController._SC.PlayButtonTapSound();
        StartCoroutine("RateClickedDelay");
    }


    IEnumerator RateClickedDelay()
    {
        // The 0.3 s wait follows the tap sound started in RateClicked.
        yield return new WaitForSeconds(0.3f);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hospitalgame");
    }


    public void MoreClicked()
    {
        SoundController._SC.PlayButtonTapSound();
        StartCoroutine("MoreClickedDelay");
    }


    IEnumerator MoreClickedDelay()
    {
        yield return new WaitForSeconds(0.3f);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }


    public void PrivacyClick()
    {
        Application.OpenURL("http://games.example/privacy.html");
    }
}
