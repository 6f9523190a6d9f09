/*
 * Builds two key-configuration lists, one for gamepad and one for keyboard, by cloning row prefabs
 * under two parents from preset template assets. UpdateIcons is the entry point: it remembers the
 * last gamepad preset, device and keyboard preset, and rebuilds a side only when its inputs
 * change. A rebuild destroys the old rows, spawns one row per template entry with its title,
 * subtitle and icons, then turns the always-on-top component off and on. Awake must run before the
 * first rebuild, because spawning uses the localization object that Awake finds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildKeyConfigItem : MonoBehaviour {

    [SerializeField]
    private ApplyAlwaysOnTopToUI _applyAlwaysOnTopToUI;
    [Header("Controller Data")]
    [SerializeField]
    private Transform parentTransformController;
    [SerializeField]
    private GameObject keyconfigItemControllerPrefab;
    [Header("Keyboard Data")]
    [SerializeField]
    private Transform parentTransformKeyboard;
    [SerializeField]
    private GameObject keyconfigItemKeyboardPrefab;

    [Header("Keyboard")]
    [SerializeField]
    private List<KeyConfigUITemplate> KeyConfigUITemplatesKB;
    [Header("Playstation")]
    [SerializeField]
    private List<KeyConfigUITemplate> KeyConfigUITemplatesPS;
    [Header("XBOX")]
    [SerializeField]
    private List<KeyConfigUITemplate> KeyConfigUITemplatesXBOX;
    [Header("SWITCH")]
    [SerializeField]
    private List<KeyConfigUITemplate> KeyConfigUITemplatesSWITCHPRO;

    /// <summary>
    /// -1 means nothing has been built yet, so the first UpdateIcons call with any non-negative
    /// index rebuilds both sides.
    /// </summary>
    private int gamepadPreset = -1;
    private int keyboardPreset = -1;

    private AddLocalization localization;
    private ActiveInputDevice activeInputDevice;

    private void Awake() {
        localization = FindObjectOfType<AddLocalization>();
    }

    /// <summary>
    /// The gamepad side is rebuilt when either its preset or the device changes: switching from
    /// XBOX to PLAYSTATION with the same preset 0 still rebuilds. The keyboard side depends only on
    /// its own preset.
    /// </summary>
    public void UpdateIcons(int _gamepadPresentIndex, int _keyboardPresetIndex, ActiveInputDevice _activeInputDevice) {
        //reload the icons when it is required
        if(gamepadPreset != _gamepadPresentIndex || activeInputDevice != _activeInputDevice) {
            gamepadPreset = _gamepadPresentIndex;
            activeInputDevice = _activeInputDevice;
            PopulateGamepadMapping(_gamepadPresentIndex, _activeInputDevice);
        }
        if(keyboardPreset != _keyboardPresetIndex) {
            keyboardPreset = _keyboardPresetIndex;
            PopulateKeyboardMapping(_keyboardPresetIndex);
        }
    }

    /// <summary>
    /// Picks the template list for the device and indexes it by preset, so the preset must fall
    /// within that list's range.
    /// </summary>
    private void PopulateGamepadMapping(int _presetIndex, ActiveInputDevice _activeInputDevice) {
        ClearGamepadMapping();

        List<KeyConfigSubMenuItem> currentListOfKeyConfigs = new List<KeyConfigSubMenuItem>();
        switch((int)_activeInputDevice) {
            case (int)ActiveInputDevice.PLAYSTATION:
                currentListOfKeyConfigs = KeyConfigUITemplatesPS[_presetIndex].KeyConfigUIMenuItems;
                break;
            case (int)ActiveInputDevice.XBOX:
                currentListOfKeyConfigs = KeyConfigUITemplatesXBOX[_presetIndex].KeyConfigUIMenuItems;
                break;
            case (int)ActiveInputDevice.SWITCH_PRO:
                currentListOfKeyConfigs = KeyConfigUITemplatesSWITCHPRO[_presetIndex].KeyConfigUIMenuItems;
                break;
            // Any other device, such as KEYBOARD or MOUSE, falls back to the PlayStation
            // templates.
            default:
                currentListOfKeyConfigs = KeyConfigUITemplatesPS[_presetIndex].KeyConfigUIMenuItems;
                break;

        }

        SpawnKeyConfigs(currentListOfKeyConfigs, keyconfigItemControllerPrefab, parentTransformController, true);
        // Disabling and then re-enabling the component makes Unity run its OnDisable and OnEnable
        // again, now that the new rows exist.
        _applyAlwaysOnTopToUI.enabled = false;
        _applyAlwaysOnTopToUI.enabled = true;
    }

    /// <summary>
    /// Spawns one row per entry. The title always goes through localization; the subtitle does only
    /// when the flag is set, and otherwise shows its raw string. Keyboard rows pass false.
    /// </summary>
    private void SpawnKeyConfigs(List<KeyConfigSubMenuItem> _keyconfigs, GameObject _prefab, Transform _parent, bool _applyTextLocalization) {
        for(int i = 0; i < _keyconfigs.Count; i++) {
            var data = Instantiate(_prefab, _parent).GetComponent<KeyConfigItemData>();

            localization.setTextProperties(data._titleText, _keyconfigs[i].titleValue);

            if (_applyTextLocalization) {
                localization.setTextProperties(data._subtitleText, _keyconfigs[i].subtitleValue);
            }
            else {
                data._subtitleText.text = _keyconfigs[i].subtitleValue;
            }
            for(int j = 0; j < _keyconfigs[i].icons.Length; j++) {
                // Clones the row's template image once per icon, so three sprites give three
                // images. Each clone is activated so it shows even if the template is inactive.
                var image = Instantiate(data._image, data._imageParent);
                image.sprite = _keyconfigs[i].icons[j];
                image.gameObject.SetActive(true);
            }
            // Moves the subtitle to the end of its parent's child order, which puts it after the
            // icon clones when they share that parent.
            data._subtitleText.transform.SetAsLastSibling();
        }
    }

    private void ClearGamepadMapping() {
        // DestroyImmediate removes the child at once, so childCount drops on each pass. With a
        // deferred Destroy the count would not change and the loop would not end.
        while(parentTransformController.childCount > 0) {
            DestroyImmediate(parentTransformController.GetChild(0).gameObject);
        }
    }

    private void PopulateKeyboardMapping(int _presetIndex) {
        ClearKeyboardMapping();

        SpawnKeyConfigs(KeyConfigUITemplatesKB[_presetIndex].KeyConfigUIMenuItems, keyconfigItemKeyboardPrefab, parentTransformKeyboard, false);
        _applyAlwaysOnTopToUI.enabled = false;
        _applyAlwaysOnTopToUI.enabled = true;
    }

    private void ClearKeyboardMapping() {
        while(parentTransformKeyboard.childCount > 0) {
            DestroyImmediate(parentTransformKeyboard.GetChild(0).gameObject);
        }
    }
}
