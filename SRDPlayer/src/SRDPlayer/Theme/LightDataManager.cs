/*
 * Keeps the shared light state for the active theme and builds the light-picker buttons from it.
 * SetThemeObjectList supplies the theme roots, and SetSelectedThemeLightObjectList then gathers
 * the adjustable lights of the active ones into m_LightObjectList. The order of that list is the
 * index shared by m_lightSettings, the button list and m_SelectedLightIndex.
 * SetLightSourceButtonPosition creates one button per gathered light. A name written to
 * m_selectedLightManagerName, as LightSorceUINotificationController does with its object's name,
 * is resolved by SetSelectedLightObject into the light that editing panels change directly.
 * SaveLightSettings copies the live light values back into m_lightSettings, so the settings change
 * only when it is called.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine.Localization;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using UnityEngine.Events;
using SRDPlayer.Theme;

namespace SRDPlayer.Theme
{


    public class LightDataManager : Singleton<LightDataManager>
    {
        /// <summary>
        /// Buttons created by SetLightSourceButtonPosition, one per entry of m_LightObjectList and
        /// in the same order. DestoryLightButtonManager destroys them.
        /// </summary>
        [SerializeField] public List<GameObject>             m_LightManagerList;
        /// <summary>
        /// Read by SetSelectedLightObject, which matches it first against light names and then
        /// against its fixed manager names.
        /// </summary>
        public string                                        m_selectedLightManagerName;
        /// <summary>
        /// Position of the selected light in m_LightObjectList and m_lightSettings. It stays -1
        /// until SetSelectedLightObject finds a match, so readers such as ThemeAngleController need
        /// a selection first.
        /// </summary>
        public int                                           m_SelectedLightIndex = -1;
        /// <summary>
        /// Rebuilt by SetSelectedThemeLightObjectList. Its order defines the index used by
        /// m_lightSettings, the buttons and m_SelectedLightIndex.
        /// </summary>
        public List<Light>                                  m_LightObjectList; // Variabel untuk cek dan data cahaya

        public Light                                         m_selectedLightObject;
        public int m_ActiveThemeIndex = -1;
        public GameObject[]                                  m_themeObjectList;

        /// <summary>
        /// Saved per-light values, aligned by index with m_LightObjectList. It must have at least
        /// as many entries as that list, or SaveLightSettings throws.
        /// </summary>
        public List<LightSetting>                            m_lightSettings;
        public List<TemperatureColorPair>                    m_temperatureColorPairs;

        public GameObject                                    m_ActiveLightSettingsPanel;

        /// <summary>
        /// Template cloned once per light. Each clone is activated explicitly, so the template
        /// itself can stay inactive.
        /// </summary>
        [SerializeField] GameObject                          m_lightButtonManagerTemp;

        /// <summary>
        /// When true, ThemeAngleController's next Update with its panel shown snapshots the saved
        /// angle as its cancel value and sets this back to false.
        /// </summary>
        public bool setPreValueFlag                 = false;


        public void SetThemeObjectList(GameObject[] _gameObjectList)
        {
            m_themeObjectList                        = _gameObjectList;
        }

        /// <summary>
        /// Keeps the given lists by reference, so later writes through SaveLightSettings land in
        /// the caller's m_lightSettings list as well.
        /// </summary>
        public void Set(List<LightSetting> _lightSettings, List<Light> _lights, List<TemperatureColorPair> _temperatureColorPairs, List<LightIntensity> _lightIntensities)
        {
            m_lightSettings                         = _lightSettings;
            m_temperatureColorPairs                 = _temperatureColorPairs;
        }

        /// <summary>
        /// Copies each live light's enabled state, colour temperature, colour, HDRP intensity and
        /// spot angle into the setting at the same index. Panels edit the lights directly, so
        /// nothing reaches m_lightSettings until this runs.
        /// </summary>
        public void SaveLightSettings()
        {
            for(int i = 0; i < m_LightObjectList.Count; i++)            {
                m_lightSettings[i].flag             = m_LightObjectList[i].enabled;
                m_lightSettings[i].temperature      = m_LightObjectList[i].colorTemperature;
                m_lightSettings[i].color            = m_LightObjectList[i].color;
                // Strength is read from the HDRP HDAdditionalLightData component, which every
                // gathered light must carry or GetComponent returns null here.
                m_lightSettings[i].strength         = m_LightObjectList[i].GetComponent<UnityEngine.Rendering.HighDefinition.HDAdditionalLightData>().intensity;
                m_lightSettings[i].angle            = m_LightObjectList[i].spotAngle;
            }
        }

        public void SetActiveLightSettingsPanel(GameObject _activeLightSettingsPanel)
        {
            m_ActiveLightSettingsPanel              = _activeLightSettingsPanel;
        }

        /// <summary>
        /// Rebuilds the list from scratch, gathering lights from every theme whose own activeSelf
        /// is true, in theme order. If several themes are active, their lights are appended one
        /// after another.
        /// </summary>
        public void SetSelectedThemeLightObjectList()
        {
            m_LightObjectList.Clear();
            foreach(var theme in m_themeObjectList)
            {
                if(theme.activeSelf == true)
                {
                    var targetLights                = GetLightsFromThemeObject(theme);
                    foreach(var targetLight in targetLights)
                    {
                        m_LightObjectList.Add(targetLight);
                    }
                }
            }
        }

        public void SetActiveThemeIndex(int _activeIndex)
        {
            m_ActiveThemeIndex = _activeIndex;
        }


        /// <summary>
        /// Gathers the Light components of the object and its children, minus those whose name
        /// contains "fixed" in any letter case. For example, "FixedSun" is dropped and "Spotlight
        /// 1" is kept.
        /// </summary>
        private List<Light> GetLightsFromThemeObject(GameObject _object) // Fungsi untuk mendapatkan objek dari cahaya
        {
            var targetLights = new List<Light>(); // Menyiapkan array yag akan berisikan light yg ada di objek theme parameter
            _object.GetComponentsInChildren(targetLights); //Data array diisi jumlahnya sesuai objek di dalam parameter

            // Walks backwards so that RemoveAt does not shift entries that have not been checked
            // yet.
            for (int i = targetLights.Count - 1; i >= 0; i--)
            {
                if(targetLights[i].name.ToLower().Contains("fixed"))
                {
                    targetLights.RemoveAt(i);
                }
            }

            return targetLights;
        }

        /// <summary>
        /// Clearing only drops the references. Buttons from an earlier call must be destroyed with
        /// DestoryLightButtonManager first, or they stay in the scene without being tracked.
        /// </summary>
        public void SetLightSourceButtonPosition() // Untuk set posisi button pada lightsource
        {
            m_LightManagerList.Clear();

            for (int i = 0; i < m_LightObjectList.Count; i++)
            {
                // Each clone is parented under the child named "Panel" and named after its light,
                // which lets a name-based lookup reach SetSelectedLightObject.
                var lightButtonManager                  = Instantiate(m_lightButtonManagerTemp, transform.Find("Panel"));
                lightButtonManager.SetActive(true);

                lightButtonManager.name                 = m_LightObjectList[i].name;
                // Stacks the buttons downwards 176 units apart: i = 0 gives y 0, and i = 2 gives y
                // -352.
                lightButtonManager.transform.localPosition = new Vector3(0, -176, 0) * i;

                // Known light names get the "SRDPlayerLocals" entry with the same key. Any other
                // name keeps whatever string reference the template carries.
                switch (m_LightObjectList[i].name)
                {
                    case "Spotlight 1":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 1");
                        break;
                    case "Spotlight 2":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 2");
                        break;
                    case "Spotlight 3":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 3");
                        break;
                    case "Spotlight 4":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 4");
                        break;
                    case "Spotlight 5":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 5");
                        break;
                    case "Spotlight 6":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 6");
                        break;
                    case "Spotlight 7":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 7");
                        break;
                    case "Spotlight 8":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Spotlight 8");
                        break;
                    case "Arealight 1":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Arealight 1");
                        break;
                    case "Arealight 2":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Arealight 2");
                        break;
                    case "Pointlight 1":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Pointlight 1");
                        break;
                    case "Pointlight 2":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Pointlight 2");
                        break;
                    case "Pointlight 3":
                        lightButtonManager.GetComponentInChildren<LocalizeStringEvent>().StringReference.SetReference("SRDPlayerLocals", "Pointlight 3");
                        break;
                    default:
                        break;
                }


                // Every button opens the light edit view through the ThemeLightSourceController on
                // this object, which must be present.
                lightButtonManager.GetComponentInChildren<Button>().onClick.AddListener(transform.GetComponent<ThemeLightSourceController>().ClickedGoToLightEditButton);
                m_LightManagerList.Add(lightButtonManager);

                // The first button's "_Toggle" child becomes the Menu's initial selection, so at
                // least one light is needed for the menu to get one.
                if (i == 0)
                {
                    transform.GetComponent<Menu>().m_FirstSelectedGameObject = lightButtonManager.transform.Find("_Toggle").gameObject;
                }
            }
        }

        /// <summary>
        /// Destroys the buttons but leaves the destroyed entries in the list until the next
        /// SetLightSourceButtonPosition clears it.
        /// </summary>
        public void DestoryLightButtonManager()
        {
            foreach (var lightButtonManager in m_LightManagerList)
            {
                Destroy(lightButtonManager);
            }
        }

        /// <summary>
        /// Returns two-digit hex strings for red, green and blue, plus their concatenation. For
        /// example, r = 0.5 gives 127.5, which truncates to 127, or "7F"; 1.0 gives "FF".
        /// </summary>
        public List<string> ConvertColorCodeList(Color _color)
        {
            float r, g, b;

            r = _color.r * 255;
            g = _color.g * 255;
            b = _color.b * 255;

            List<string> convertedColorList = new List<string>
            {
                ((int)r).ToString("X2"),
                ((int)g).ToString("X2"),
                ((int)b).ToString("X2"),
                ((int)r).ToString("X2") + ((int)g).ToString("X2") + ((int)b).ToString("X2")
            };

            return convertedColorList;

        }

        /// <summary>
        /// First picks the light whose name equals m_selectedLightManagerName. If none matches, the
        /// previous selection stays.
        /// </summary>
        public void SetSelectedLightObject()
        {
            for (int i = 0; i < m_LightObjectList.Count; i++)
            {
                if (m_selectedLightManagerName == m_LightObjectList[i].name)
                {
                    m_selectedLightObject = m_LightObjectList[i];
                    m_SelectedLightIndex = i;

                    break;
                }
            }

            // The listed manager names then override the result with fixed slots 0 to 9.
            // m_LightObjectList must have enough entries, for example at least 10 for
            // "DirectionalLightManager", or indexing throws.
            switch (m_selectedLightManagerName)
            {
                case "SpotTopLeftManager":
                    m_selectedLightObject = m_LightObjectList[0];
                    m_SelectedLightIndex = 0;

                    break;

                case "SpotTopRightManager":
                    m_selectedLightObject = m_LightObjectList[1];
                    m_SelectedLightIndex = 1;

                    break;
                case "SpotBottomLeftManager":
                    m_selectedLightObject = m_LightObjectList[2];
                    m_SelectedLightIndex = 2;
                    break;

                case "SpotBottomRightManager":
                    m_selectedLightObject = m_LightObjectList[3];
                    m_SelectedLightIndex = 3;

                    break;
                case "PinLight1Manager":
                    m_selectedLightObject = m_LightObjectList[4];
                    m_SelectedLightIndex = 4;

                    break;

                case "PinLight2Manager":
                    m_selectedLightObject = m_LightObjectList[5];
                    m_SelectedLightIndex = 5;

                    break;

                case "PinLight3Manager":
                    m_selectedLightObject = m_LightObjectList[6];
                    m_SelectedLightIndex = 6;

                    break;
                case "AreaLightTopManager":
                    m_selectedLightObject = m_LightObjectList[7];
                    m_SelectedLightIndex = 7;
                    break;

                case "AreaLightBottomManager":
                    m_selectedLightObject = m_LightObjectList[8];
                    m_SelectedLightIndex = 8;
                    
                    break;
                case "DirectionalLightManager":
                    m_selectedLightObject = m_LightObjectList[9];
                    m_SelectedLightIndex = 9;
                    break;
                default:
                    break;
            }
        }
    }
}
