using UnityEngine;

/// <summary>
/// A power-up that can be picked up; its TakeablePowerUp child hands it to the PowerUpManager.
/// </summary>
public class CustomizablePowerUp : MonoBehaviour {

	public AudioClip pickUpSound;
}
