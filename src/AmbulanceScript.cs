/*
 * Blinks two UI images, the first two children, in turn: Start lowers both to alpha 0, then once a
 * second a coroutine raises and lowers the red image and then the blue one, a quarter second each.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AmbulanceScript : MonoBehaviour
{
    Image RedLight;
    Image BlueLight;

    void Start()
    {
        RedLight = transform.GetChild(0).gameObject.GetComponent<Image>();
        BlueLight = transform.GetChild(1).gameObject.GetComponent<Image>();

        FadeIn(RedLight);
        FadeIn(BlueLight);

        // The 1 s repeat period equals the coroutine's four 0.25 s waits, so each blink run ends
        // as the next one starts.
        InvokeRepeating("StartLights", 0.1f, 1f);
    }

    void Update()
    {
    }

    void StartLights()
    {
        StartCoroutine("LightsBlink");
    }

    IEnumerator LightsBlink()
    {
        FadeOut(RedLight);
        yield return new WaitForSeconds(0.25f);

        FadeIn(RedLight);
        yield return new WaitForSeconds(0.25f);

        FadeOut(BlueLight);
        yield return new WaitForSeconds(0.25f);

        FadeIn(BlueLight);
        yield return new WaitForSeconds(0.25f);
    }

    void FadeIn(Image img)
    {
        img.CrossFadeAlpha(0f, 0.25f, true);
    }

    void FadeOut(Image img)
    {
        img.CrossFadeAlpha(1f, 0.25f, true);
    }
}
