/*
 * Keeps a TMP dropdown showing the saved language setting, refreshing it on enable and whenever
 * settings are updated. SetValueWithoutNotify updates the shown value without firing
 * onValueChanged, so the refresh does not trigger a language change.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SetLanguage : MonoBehaviour
{
    public TMP_Dropdown tmp_Dropdown;

    private void Start()
    {
        // Subscribed in Start and removed in OnDestroy; OnEnable also reads the current value.
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
    }

    void OnDestroy()
    {
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
    }

    private void SettingsUpdated(SRDPlayer.SRDSettings.UserSettings _settings)
    {
        SetLanguageData();
    }

    private void OnEnable()
    {
        SetLanguageData();
    }
    public void SetLanguageData()
    {
        tmp_Dropdown.SetValueWithoutNotify(SettingsPanelController.settings.language.languageToUse);
    }
}
