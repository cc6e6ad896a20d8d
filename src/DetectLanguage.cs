/*
 * When no Language preference is stored, sets Localization.language from the device's system
 * language name after passing it through ScreenLanguage.ValidateLanguage.
 */
using UnityEngine;

public sealed class DetectLanguage : MonoBehaviour
{
	void Awake()
	{
		string currentLanguage = PlayerPrefs.GetString("Language", string.Empty);

		// no language
		
		if (currentLanguage == string.Empty)
		{

            string systemLanguage = Application.systemLanguage.ToString();
            string scrLanguage = ScreenLanguage.ValidateLanguage(systemLanguage);
            Localization.language = scrLanguage;
		}
        else
        {

		}

	}
}
