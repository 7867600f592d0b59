using UnityEngine;

/// <summary>
/// Simple example script of how a label can be used to show a list of languages available to choose from.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start()
	{
		// Items set in the inspector are replaced by Localization.knownLanguages. The change
		// handler below is added even when that list is null.
		mList = GetComponent<UIPopupList>();

		// No language? Nothing to do.
		if (Localization.knownLanguages != null)
		{
			// Clear the existing items
			mList.items.Clear();

			// Populate the list with available languages
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Set the default language
			mList.value = Localization.language;
		}

		// Subscribe to the change notification
		EventDelegate.Add(mList.onChange, OnChange);
	}

	// Language selection has changed
	void OnChange ()
	{
		// Set the new active language
		Localization.language = UIPopupList.current.value;
	}
}
