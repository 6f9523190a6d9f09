/*
 * Empty class whose only content is its Singleton<SettingsControllerDropdown> base.
 */
using UnityEngine;

public class SettingsControllerDropdown : Singleton<SettingsControllerDropdown> {

}
