/*
 * Drives the light source panel. While the panel is shown, it keeps the minimap visible and
 * snapshots every light's saved settings once each time LightDataManager raises setPreValueFlag.
 * It also mirrors each light's toggle onto the light, its edit button and its minimap marker on
 * every frame. Cancel writes the snapshot back onto the scene lights and toggles before saving,
 * and OK saves the lights as they stand; both then hide this panel and reopen the light settings
 * menu. The preview and detail-edit buttons hide this panel and open other menus, and the back
 * button either cancels here or returns from preview.
 */
using SRDPlayer.Theme;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class ThemeLightSourceController : MonoBehaviour
    {
        [Header("Panel")]
        [SerializeField] private GameObject m_Panel;
        [SerializeField] private GameObject m_LightSettingsPanel;
        [SerializeField] private GameObject m_LightDetailSettingsPanel;

        [Header("Light Adjust Button")]
        [SerializeField] Button m_spotTopLightAdjustbutton;
        [SerializeField] List<Button> m_LightAdjustbuttons;

        [Header("Misc")]
        [SerializeField] Button m_previewButton;
        [SerializeField] Button m_okButton;
        [SerializeField] Button m_cancelButton;

        [Header("Dependencies")]
        [SerializeField] Menu m_lightPreviewMenu;
        [SerializeField] GameObject m_miniMap;

        /// <summary>
        /// Snapshot of each light's settings, filled by position so that entry i matches
        /// m_LightObjectList[i]. Cancel reads it back by the same index, so it must hold an entry
        /// for every light before Cancel runs.
        /// </summary>
        private List<initLightSourceLightData> m_initLightSourceLightDataList = new List<initLightSourceLightData>();

        private void OnEnable()
        {
            // The handler is subscribed only while the controller is enabled and removed in
            // OnDisable, so a disabled controller ignores the back button and repeated enable
            // cycles never add the handler twice.
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }


        // Update is called once per frame
        void Update()
        {
            if (m_Panel.activeSelf)
            {
                // Reshows the minimap if it was hidden while this panel is open; the prefab and
                // position setup runs only on that transition, not every frame.
                if (!m_miniMap.activeSelf)
                {
                    m_miniMap.SetActive(true);
                    MinMapLightViewer.Instance.SetLightPrefabForMiniMap();
                    MinMapLightViewer.Instance.SetMinimapPos(true);
                }

                // The snapshot is taken once per raise of the flag, on the first frame the panel
                // is active, and the flag is then cleared so later frames do not overwrite it with
                // edited values.
                if(LightDataManager.Instance.setPreValueFlag == true)
                {
                    m_initLightSourceLightDataList.Clear();
  
                    // The light count bounds the loop, so m_lightSettings and m_LightManagerList
                    // must have at least as many entries, aligned by index.
                    for (int i=0; i< LightDataManager.Instance.m_LightObjectList.Count; i++)
                    {
                        initLightSourceLightData data = new initLightSourceLightData();

                        data.flag = LightDataManager.Instance.m_lightSettings[i].flag;
                        data.colorTemperature = LightDataManager.Instance.m_lightSettings[i].temperature;
                        data.color = LightDataManager.Instance.m_lightSettings[i].color;
                        data.intensity = LightDataManager.Instance.m_lightSettings[i].strength;
                        data.angle = LightDataManager.Instance.m_lightSettings[i].angle;                       

                        m_initLightSourceLightDataList.Add(data);

                        // Each toggle is set to the saved flag because the loop below derives the
                        // light's on/off state from the toggle, not from the settings.
                        LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Toggle>().isOn = LightDataManager.Instance.m_lightSettings[i].flag;
                    }

                    LightDataManager.Instance.setPreValueFlag = false;
                }

                // Runs every frame, which makes the toggle decide everything: flipping it enables
                // or disables the light, its edit button and its minimap colour from the next
                // frame on.
                for (int i = 0; i < LightDataManager.Instance.m_LightObjectList.Count; i++)
                {
                    if (LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Toggle>().isOn == true)
                    {
                        LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Button>().enabled = true;
                        LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Button>().interactable = true;
                        LightDataManager.Instance.m_LightObjectList[i].enabled = true;
                        MinMapLightViewer.Instance.SetMinimapLightColor(i, true);
                    }
                    else
                    {
                        LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Button>().enabled = false;
                        LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Button>().interactable = false;
                        LightDataManager.Instance.m_LightObjectList[i].enabled = false;
                        MinMapLightViewer.Instance.SetMinimapLightColor(i, false);
                    }
                }


            }
        }
        void GoBack()
        {
            // LIGHTSOURCEADJUSTMENTMENU means this panel's menu is current, so back acts as
            // Cancel. LIGHTSETTINGPREVIEW means the preview opened by ClickedPreviewButton is
            // current, so back closes it and reopens this panel with the minimap.
            if (MenuController.Instance.ActiveMenuCategory == MenuCategory.LIGHTSOURCEADJUSTMENTMENU)
            {
                if(m_Panel.activeSelf)
                {
                    ClickedCancelButton();
                }
            }
            else if (MenuController.Instance.ActiveMenuCategory == MenuCategory.LIGHTSETTINGPREVIEW)
            {
                m_lightPreviewMenu.DeActivate();
                ActiveLightSourcePanel();
            }
            
            
        }

        // Start is called before the first frame update
        void Start()
        {

            AddListeners();

        }

        void AddListeners()
        {
            m_previewButton.onClick.AddListener(ClickedPreviewButton);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

      
        public void ClickedGoToLightEditButton()
        {
            DeActiveLightSourcePanel();
            // The detail panel's parent holds the Menu component, so activation goes through the
            // parent rather than the panel object itself.
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
            // Raises the same flag that Update checks before taking its snapshot.
            LightDataManager.Instance.setPreValueFlag = true;

        }

        void ClickedPreviewButton()
        {
            DeActiveLightSourcePanel();
            m_lightPreviewMenu.Activate(false);
        }

        void ClickedCancelButton()
        {
            for(int i=0;i<LightDataManager.Instance.m_LightObjectList.Count;i++)
            {
                // Restores enabled state, temperature, colour, the HDRP intensity held on
                // HDAdditionalLightData and spot angle, then the toggle, so the next Update does
                // not switch the light back to its edited on/off state.
                LightDataManager.Instance.m_LightObjectList[i].enabled = m_initLightSourceLightDataList[i].flag;
                LightDataManager.Instance.m_LightObjectList[i].colorTemperature = m_initLightSourceLightDataList[i].colorTemperature;
                LightDataManager.Instance.m_LightObjectList[i].color = m_initLightSourceLightDataList[i].color;
                LightDataManager.Instance.m_LightObjectList[i].gameObject.GetComponent<HDAdditionalLightData>().intensity = m_initLightSourceLightDataList[i].intensity;
                LightDataManager.Instance.m_LightObjectList[i].spotAngle = m_initLightSourceLightDataList[i].angle;
                LightDataManager.Instance.m_LightManagerList[i].GetComponentInChildren<Toggle>().isOn = m_initLightSourceLightDataList[i].flag;
            }

            // Saved after the restore, so the save sees the snapshot values rather than the edited
            // ones.
            LightDataManager.Instance.SaveLightSettings();
            DeActiveLightSourcePanel();
            m_LightSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        void ClickedOkButton()
        {
            // No restore here: whatever the toggles and editors left on the lights is what gets
            // saved.
            LightDataManager.Instance.SaveLightSettings();
            DeActiveLightSourcePanel();
            m_LightSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void ActiveLightSourcePanel()
        {
            // Panel visibility, the minimap and the parent Menu's activation change together,
            // mirrored in DeActiveLightSourcePanel with SetMinimapPos(false).
            m_Panel.SetActive(true);
            m_miniMap.SetActive(true);
            MinMapLightViewer.Instance.SetMinimapPos(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveLightSourcePanel()
        {
            m_Panel.SetActive(false);
            m_miniMap.SetActive(false);
            MinMapLightViewer.Instance.SetMinimapPos(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
