using UnityEngine;

/// <summary>
/// Ability to activate a target object when the button click event happens.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// A null target is ignored. Each click applies the same state, so this does not toggle.
	/// </summary>
	void OnClick()
	{
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
