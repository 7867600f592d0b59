/*
 * Fixes a dragged oxygen mask onto the object named OxygenCollider and starts its sound and
 * particles. After 3 s, StopOxygenSound ends them, stops the eye animation and plays finish
 * particles at that collider.
 */
using UnityEngine;

public class Asthma_Oxygen : MonoBehaviour
{
    MoveTool _moveTool;
    CharEye_SP _eyeAnim;
    public ParticleSystem oxygenParticles;
    ToolsManager _toolsManager;
    void Start()
    {
        _moveTool = FindObjectOfType<MoveTool>();
        _eyeAnim = FindObjectOfType<CharEye_SP>();
        _toolsManager = FindObjectOfType<ToolsManager>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "OxygenCollider")
        {
            GetComponent<Asthma_Oxygen>().tag = "Untagged";
            transform.parent = collider.transform;
            collider.enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-0.06f, -0.2f, 0), "time", 0.25, "islocal", true));
            SoundController._SC.PlayOxygenMaskSound();
            _moveTool.StartCoroutine("ToolBack", 3);
            collider.transform.GetChild(0).gameObject.SetActive(false);
            oxygenParticles.Play();
            // Uses the same 3 s value that was passed to ToolBack above.
            Invoke("StopOxygenSound", 3f);
        }
    }

    void StopOxygenSound()
    {
        // Looks the collider up again by name, because the reference from OnTriggerEnter2D is not
        // kept.
        _toolsManager.PlayFinishParticles(GameObject.Find("OxygenCollider"), Vector3.zero);
        SoundController._SC.StopOxygenMaskSound();
        _eyeAnim.StopEyeAnim();
        oxygenParticles.Stop();
    }
}
