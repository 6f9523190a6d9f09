/*
 * Listens for settings updates, switches the Unity Localization locale to the chosen language,
 * then applies that language's fonts through AddLocalization. The language setting is mapped to an
 * index into AvailableLocales by GetLocaleId, so the order of that list must match the mapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class LocalSelector : MonoBehaviour
{
	[SerializeField] AddLocalization localization;

	private bool active;

	void Awake()
    {
		SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
	}

	void OnDestroy()
	{
		SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
	}

	private void SettingsUpdated(SRDPlayer.SRDSettings.UserSettings _settings)
	{
		ChangeLocale(_settings.language.languageToUse);
	}

	void ChangeLocale(int localeID)
    {
		// Requests that arrive while a switch coroutine is still running are dropped, not queued.
		if (active)
			return;
		StartCoroutine(SetLocale(localeID));
    }

	IEnumerator SetLocale(int _localID)
    {
		active = true;
		// Waits for localization initialization before AvailableLocales is read.
		yield return LocalizationSettings.InitializationOperation;
		LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[GetLocaleId(_localID)];
		switch (_localID)
		{
			// Settings 0, 2, 4 and 5 use the English font set; values outside 0 to 5 change the
			// locale but leave the fonts unchanged.
			case 0:
			case 2:
			case 4:
			case 5:
				localization.SetLanaguageEnglish();
				break;
			case 1:
				localization.SetLanaguageChinese();
				break;
			case 3:
				localization.SetLanaguageJapanese();
				break;
		}
		active = false;
    }

	/// <summary>
	/// Maps a setting value to a locale list index; for example, setting 2 selects locale 3 and
	/// setting 3 selects locale 5. Unknown values pass through unchanged.
	/// </summary>
	int GetLocaleId(int _languageId)
	{
		switch (_languageId)
		{
			case 0:
				return 0;
			case 1:
				return 1; //Chinese
			case 2:
				return 3;
			case 3:
				return 5; //Japanese
			case 4:
				return 2;
			case 5:
				return 4;
			default:
				return _languageId;
		}
	}
}
