/*
 * Turns on word wrapping for this object's TMP text when the chosen language is FR or DE, and
 * turns it off for every other language. The current setting is read each time the object is
 * enabled. From Start until the object is destroyed, it also follows settings update events.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SRDPlayer.SRDSettings;

public class UnsupportedModelCanvasFrenchException : MonoBehaviour
{
    void Start()
    {
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
    }

    private void OnDestroy()
    {
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
    }

    private void SettingsUpdated(UserSettings _settings)
    {
        UpdateText(_settings.language.languageToUse);
    }

    private void UpdateText(int _languageIndex)
    {
        var text = GetComponent<TMP_Text>();
        if(_languageIndex == (int)SettingsPanelController.LanguageTypes.FR || _languageIndex == (int)SettingsPanelController.LanguageTypes.DE)
        {
            text.enableWordWrapping = true;
        }
        else
        {
            text.enableWordWrapping = false;
        }
    }

    void OnEnable()
    {
        UpdateText(SettingsPanelController.settings.language.languageToUse);
    }
}
