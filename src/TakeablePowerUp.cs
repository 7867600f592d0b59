/*
 * Lets a player pick up the power-up configured on its parent: on a 3D trigger contact with a
 * Player-tagged collider, it registers it with PowerUpManager, plays its optional sound and
 * destroys the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeablePowerUp : MonoBehaviour
{
    CustomizablePowerUp customPowerUp;

    void Start()
    {
        customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            Singleton<PowerUpManager>.Instance.Add(customPowerUp);

            if (customPowerUp.pickUpSound != null)
            {
                AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound, transform.position);
            }

            Destroy(transform.parent.gameObject);
        }
    }
}
