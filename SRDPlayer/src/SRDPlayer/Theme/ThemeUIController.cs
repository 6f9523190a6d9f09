/*
 * Drives the theme menu. Initialize fills a row of theme buttons from a Themes asset, and
 * two-surface themes get composite wall and floor icons. Each click goes through
 * ThemeController.ChangeTheme and then refreshes the LightDataManager and
 * SkyBoxAndExposureDataManager singletons for the new index. m_activeThemeIndex is the shared
 * state: it indexes both Themes.themes and m_themeButtons, and the light, background and
 * information-panel actions all read it. Information-panel image changes go through
 * PNGFileBrowser, whose prev fields this class updates when the panel is confirmed or its image is
 * deleted. Initialize must run before Start, because Start and OnDestroy use m_menu, which only
 * Initialize assigns.
 */
using SRDPlayer.MouseSupport;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace SRDPlayer.Theme
{
    public class ThemeUIController : MonoBehaviour
    {
        [Header("Theme")]
        [SerializeField] private Button m_themeButtonTemplate;
        [SerializeField] private Button m_themeCustomButtonTemplate;
        [SerializeField] private GameObject m_leftArrow;
        [SerializeField] private GameObject m_rightArrow;
        [Header("UI")]
        [SerializeField] private Button m_lightSettingsButton;
        [SerializeField] private Button m_imfomationPanelButton;
        [SerializeField] private Toggle m_imfomationPanelEnableToggle;
        [SerializeField] private Button m_infomationPanelDeleteButton;
        [SerializeField] private Button m_infomationPanelOkButton;
        [SerializeField] private Button m_infomationPanelCancelButton;
        [SerializeField] private Button m_backgroundSettingsButton;
        [SerializeField] private Button m_cancelButton;
        [SerializeField] private Button m_okButton;
        [SerializeField] public Image m_infomationPanelIcon;
        [SerializeField] public TextMeshProUGUI m_infomationPanelFileName;
        [SerializeField] private ThemeUI2SurfaceController themeUI2SurfaceController;
        [Header("Dependencies")]
        [SerializeField] private GameObject m_panel;
        [SerializeField] private GameObject m_LightSettingsPanel;
        [SerializeField] private ThemeLightController m_themeLightController;
        [SerializeField] private ThemeLightV2Controller themeLightV2Controller;
        [Header("2Surface Menu")]
        [SerializeField] private global::Menu m_twoSurfaceMenu;
        [Header("Infomation Panel Menu")]
        [SerializeField] private global::Menu m_setInfomationPanelMenu;
        [SerializeField] private Sprite m_noImage;
        [SerializeField] private GameObject m_noImageText;

        /// <summary>
        /// Taken from this GameObject in Initialize. Start and OnDestroy attach and detach
        /// PanelActivated on its activate event.
        /// </summary>
        private global::Menu m_menu;
        private ThemeController m_themesController;
        private AddLocalization m_localization;
        private Themes m_themes;
        /// <summary>
        /// Holds one button per entry of Themes.themes, in the same order, so a theme index is also
        /// a button index. PopulateThemes destroys and rebuilds this list.
        /// </summary>
        private List<Button> m_themeButtons = new List<Button>();

        private int m_activeThemeIndex;

        /// <summary>
        /// PanelActivated makes this button the menu's first selection, and SetActiveTheme keeps it
        /// in step with the active index.
        /// </summary>
        private Selectable lastHighlightedThemeButton;

        /// <summary>
        /// May be absent. Start looks it up among children, including inactive ones, and
        /// PanelActivated checks it before use.
        /// </summary>
        private SelectThemeMouseScroll m_scroller; 

        private void OnEnable()
        {
            // The back-button handler is subscribed only while this component is enabled and is
            // removed again in OnDisable.
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }

        /// <summary>
        /// Back acts as Cancel only while the light home menu category is active, so presses in
        /// other menus leave the theme as it is.
        /// </summary>
        private void GoBack()
        {
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTHOMEMENU)
            {
                ClickedCancelButton();
            }
        }

        private void Start()
        {
            m_menu.m_OnActivateEvent.AddListener(PanelActivated);
            m_scroller = GetComponentInChildren<SelectThemeMouseScroll>(true);
        }

        private void OnDestroy()
        {
            m_menu.m_OnActivateEvent.RemoveListener(PanelActivated);
        }

        /// <summary>
        /// Each time the menu activates, the active theme's button becomes the first selected
        /// object. The menu then refreshes its selection and the scroller is updated.
        /// m_themeButtons must hold more than m_activeThemeIndex entries, or the lookup throws.
        /// </summary>
        private void PanelActivated()
        {
            if (lastHighlightedThemeButton == null)
            {
                lastHighlightedThemeButton = m_themeButtons[0];
            }
            lastHighlightedThemeButton = m_themeButtons[m_activeThemeIndex];
            m_menu.m_FirstSelectedGameObject = lastHighlightedThemeButton.gameObject;
            m_menu.UpdateFirstSelectable();
            if (m_scroller)
            {
                m_scroller.KeyboardControllerScroll(true, true);
            }
        }

        /// <summary>
        /// Hiding the templates keeps only the instantiated copies visible. Listeners are added
        /// before the buttons are built, and themeLightV2Controller receives the localization and
        /// this controller last.
        /// </summary>
        public void Initialize(ThemeController _themesController, AddLocalization _localization,Themes _themes)
        {
            m_menu = GetComponent<Menu>();
            m_themesController = _themesController;
            m_localization = _localization;
            m_themes = _themes;
            m_themeButtonTemplate.gameObject.SetActive(false);
            m_themeCustomButtonTemplate.gameObject.SetActive(false);

            AddListeners();
            PopulateThemes(_themes);
            themeLightV2Controller.Initialize(_localization,this);
        }

        private void AddListeners()
        {
            m_lightSettingsButton.onClick.AddListener(ClickedLightSettingsButton);
            m_imfomationPanelButton.onClick.AddListener(ClickedInfomationPanelButton);
            m_imfomationPanelEnableToggle.onValueChanged.AddListener(ClickedInfomationPanelEnableToggle);
            m_backgroundSettingsButton.onClick.AddListener(ClickedBackgroundSettingsButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_infomationPanelDeleteButton.onClick.AddListener(InfomationPanelDelete);
            m_infomationPanelOkButton.onClick.AddListener(ClickedInfomationPanelOKButton);
            m_infomationPanelCancelButton.onClick.AddListener(ClickedInfomationPanelCancelButton);
        }

        /// <summary>
        /// Rebuilds the button row. Old buttons are destroyed, then one button per theme is created
        /// under the template's parent, localized by nameKey and hooked to ClickedTheme. The name
        /// gets a one-based suffix, so the theme at i = 2 ends in " 3".
        /// </summary>
        private void PopulateThemes(Themes _themeData)
        {
            foreach(Button _button in m_themeButtons)
            {
                Destroy(_button.gameObject);
            }

            Theme[] themes = _themeData.themes;
            m_themeButtons.Clear();

            // Counts the two-surface themes seen so far, so the nth two-surface theme reads
            // backgrounds[n] from ThemeController's two-surface data. For themes [plain, plain,
            // two-surface, two-surface], theme 2 uses backgrounds[0] and theme 3 uses
            // backgrounds[1]. There must be one background for every two-surface theme.
            int backgroundsIndex = 0;

            for (int i = 0; i < themes.Length; i++)
            {
                // The click delegate needs this copy. A for-loop variable is one shared variable,
                // so capturing i directly would make every button report themes.Length.
                int index = i;

                Button button = null;

                if (themes[i].twoSurface)
                {
                    button = Instantiate(m_themeCustomButtonTemplate, m_themeButtonTemplate.transform.parent);

                    int wallIndex = m_themesController.GetTwoSurfaceThemes().backgrounds[backgroundsIndex].backgroundSetting.wallIndex;
                    int floorIndex = m_themesController.GetTwoSurfaceThemes().backgrounds[backgroundsIndex].backgroundSetting.floorIndex;

                    // Index initialFloorsCount - 1 is the "nothing" floor. With 5 initial floors,
                    // floorIndex 4 shows the NothingFloor overlay and any other index hides it.
                    // The wall test below, SetCustomThemeIcon and SetRemoveThemeIcon use the same
                    // rule.
                    if (Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount - 1 == floorIndex)
                    {
                        button.transform.Find("IconViewport/NothingFloor").gameObject.SetActive(true);
                    }
                    else
                    {
                        button.transform.Find("IconViewport/NothingFloor").gameObject.SetActive(false);
                    }

                    if (Singleton<TwoSurfaceThemes>.Instance.initialWallsCount - 1 == wallIndex)
                    {
                        button.transform.Find("IconViewport/NothingWall").gameObject.SetActive(true);
                    }
                    else
                    {
                        button.transform.Find("IconViewport/NothingWall").gameObject.SetActive(false);
                    }

                    button.transform.Find("IconViewport/WallIcon").GetComponent<Image>().sprite = themeUI2SurfaceController.GetTwoSurfaceIcon(ThemeUI2SurfaceController.TWOSURFACE.Wall, wallIndex);
                    button.transform.Find("IconViewport/FloorIcon").GetComponent<Image>().sprite = themeUI2SurfaceController.GetTwoSurfaceIcon(ThemeUI2SurfaceController.TWOSURFACE.Floor, floorIndex);

                    backgroundsIndex++;

                }
                else
                {
                    button = Instantiate(m_themeButtonTemplate, m_themeButtonTemplate.transform.parent);
                    // Plain themes show the theme's own icon on the button's first child instead
                    // of the composite viewport.
                    button.transform.GetChild(0).GetComponent<Image>().sprite = themes[i].icon;
                }

                button.name = themes[i].name +" "+ (i + 1);
                m_localization.setTextProperties(button.GetComponentInChildren<TextMeshProUGUI>(), themes[i].nameKey);
                button.onClick.AddListener(delegate { ClickedTheme(index); });
                button.gameObject.SetActive(true);
                m_themeButtons.Add(button);
            }
            // The left arrow starts hidden. The right arrow shows only when there are more than
            // three themes, so 4 themes show it and 3 do not.
            m_leftArrow.SetActive(false);
            m_rightArrow.SetActive(themes.Length>3);
        }

        /// <summary>
        /// Leaves the info panel without confirming: PNGFileBrowser.SetLastSavePng runs before the
        /// menu closes and the view returns to the single view menu.
        /// </summary>
        private void ClickedInfomationPanelCancelButton()
        {
            Singleton<PNGFileBrowser>.Instance.SetLastSavePng();
            m_setInfomationPanelMenu.DeActivate();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        /// <summary>
        /// Confirms the info panel by storing the current state in PNGFileBrowser's prev fields.
        /// These are the live active state of the panel object, the current texture path (or null
        /// while the icon shows the no-image sprite), and the texture now in the material's
        /// _BackGround property. The as-cast yields null if that texture is not a Texture2D.
        /// </summary>
        private void ClickedInfomationPanelOKButton()
        {
            Singleton<PNGFileBrowser>.Instance.prevImhPanelEnable = Singleton<ThemeController>.Instance.GetImhObject().activeSelf;

            if (m_infomationPanelIcon.sprite != m_noImage)
            {
                Singleton<PNGFileBrowser>.Instance.prevImhTexturePath = PNGFileBrowser.Instance.currentImhTexturePath;
            }
            else
            {
                Singleton<PNGFileBrowser>.Instance.prevImhTexturePath = null;
            }

            Singleton<PNGFileBrowser>.Instance.prevImhTexture = Singleton<ThemeController>.Instance.GetImhObject().GetComponent<MeshRenderer>().material.GetTexture("_BackGround") as Texture2D;

            m_setInfomationPanelMenu.DeActivate();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        /// <summary>
        /// Does nothing when no image is set. Otherwise it resets the icon and file name, puts the
        /// default texture back on the panel material, and removes the stored PNG file from disk if
        /// it exists. It then clears the path and sets the prev values to the same empty state
        /// before reapplying the theme.
        /// </summary>
        private void InfomationPanelDelete()
        {
            if (m_infomationPanelIcon.sprite != m_noImage)
            {
                m_infomationPanelIcon.sprite = m_noImage;
                m_noImageText.SetActive(true);
                m_infomationPanelFileName.text = "";
                m_themesController.GetImhObject().GetComponent<MeshRenderer>().material.SetTexture("_BackGround", Singleton<PNGFileBrowser>.Instance.defaultTexture);
                if (System.IO.File.Exists(m_themesController.GetImhPngSetting().imhPngPath))
                {
                    System.IO.File.Delete(m_themesController.GetImhPngSetting().imhPngPath);
                }
                m_themesController.GetImhPngSetting().imhPngPath = null;
                Singleton<PNGFileBrowser>.Instance.prevImhTexture = Singleton<PNGFileBrowser>.Instance.defaultTexture;
                Singleton<PNGFileBrowser>.Instance.prevImhTexturePath = null;
                m_themesController.ApplyTheme();
            }
        }

        /// <summary>
        /// Loads the image to decide the UI state. A loadable file shows its name without the
        /// extension (a path ending in sign.png shows "sign") and a sprite made from the texture. A
        /// null load shows the placeholder sprite and the no-image text.
        /// </summary>
        public void SetInfomationPanelUI(string path)
        {
            if (PNGFileBrowser.LoadTexture(path) != null)
            {
                m_infomationPanelFileName.text = System.IO.Path.GetFileNameWithoutExtension(path);
                m_infomationPanelIcon.sprite = PNGFileBrowser.ConvertTexture2D(PNGFileBrowser.LoadTexture(path));
                m_noImageText.SetActive(false);
            }
            else
            {
                m_infomationPanelFileName.text = "";
                m_infomationPanelIcon.sprite = m_noImage;
                m_noImageText.SetActive(true);
            }
        }

        /// <summary>
        /// Hands the active theme's light settings, light objects, temperature-color pairs and
        /// intensities to both ThemeLightController and LightDataManager, and its sky-box and
        /// exposure data to SkyBoxAndExposureDataManager. It then hides this panel and activates
        /// the Menu on m_LightSettingsPanel's parent. setPreValueFlag is raised only after the data
        /// manager has received its settings.
        /// </summary>
        private void ClickedLightSettingsButton()
        {
            List<LightSetting> lightSettings = m_themesController.GetLightSettings(m_activeThemeIndex);
            List<SkyBoxAndExposureSetting> skyBoxAndExposureSettings = m_themesController.GetSkyboxAndExposureSettings(m_activeThemeIndex);
            //ライト
            List<Light> lights = m_themesController.GetLights(m_activeThemeIndex);
            //ライト強度
            List<LightIntensity> lightIntensities = m_themes.lightIntensities;
            m_themeLightController.Set(lightSettings, lights, m_themes.temperatureColorPairs, lightIntensities);
            Singleton<LightDataManager>.Instance.Set(lightSettings, lights, m_themes.temperatureColorPairs, lightIntensities);

            Singleton<SkyBoxAndExposureDataManager>.Instance.Set(skyBoxAndExposureSettings,m_themesController.GetThemeSetting(m_activeThemeIndex),m_themesController.GetThemes(m_activeThemeIndex));

            m_panel.SetActive(false);
            m_LightSettingsPanel.transform.parent.GetComponent<global::Menu>().Activate(false);
            Singleton<SkyBoxAndExposureDataManager>.Instance.setPreValueFlag = true;
        }

        private void ClickedInfomationPanelButton()
        {
            // The mode must be set to IMH before SelectedPNG, so PNGFileBrowser handles the
            // selection in its IMH mode.
            PNGFileBrowser.Instance.userPNG = PNGFileBrowser.UserPNG.IMH;
            PNGFileBrowser.Instance.SelectedPNG();
        }

        /// <summary>
        /// Shows or hides the panel object and records the choice in the active ImhPngSetting
        /// before ApplyTheme. When the panel is turned on with no image chosen, the default texture
        /// is put on the material first, so the panel shows that texture rather than its previous
        /// one.
        /// </summary>
        public void ClickedInfomationPanelEnableToggle(bool state)
        {
            GameObject imhObject = m_themesController.GetImhObject();
            //バグ対策
            if (state)
            {
                if (m_infomationPanelIcon.sprite == m_noImage)
                {
                    imhObject.GetComponent<MeshRenderer>().material.SetTexture("_BackGround", Singleton<PNGFileBrowser>.Instance.defaultTexture);
                }
                imhObject.SetActive(true);
                m_themesController.GetImhPngSetting().imhPanelEnable = true;
            }
            else
            {
                imhObject.SetActive(false);
                m_themesController.GetImhPngSetting().imhPanelEnable = false;
            }
            m_themesController.ApplyTheme();
        }

        /// <summary>
        /// Closes this menu before opening the two-surface background menu, so only one of the two
        /// is active.
        /// </summary>
        private void ClickedBackgroundSettingsButton()
        {

            GetComponent<global::Menu>().DeActivate();
            m_twoSurfaceMenu.Activate(false);
        }

        /// <summary>
        /// Keeps the old index so ChangeTheme can switch away from it. It then points the light and
        /// volume singletons at the new theme. The volume profile list is assigned before
        /// SetVolumeObject and SetVolumeProfile are called, and the profile index comes from the
        /// new theme's setting.
        /// </summary>
        private void ClickedTheme(int _themeIndex)
        {
            int previousTheme = m_activeThemeIndex;
            m_activeThemeIndex = _themeIndex;

            UpdateThemeUI(_themeIndex);
            m_themesController.ChangeTheme(_themeIndex, previousTheme);

            Singleton<LightDataManager>.Instance.SetSelectedThemeLightObjectList();

            Singleton<SkyBoxAndExposureDataManager>.Instance.m_volumeProfileList = m_themesController.GetThemes(m_activeThemeIndex).volumeProfile;

            Singleton<SkyBoxAndExposureDataManager>.Instance.SetVolumeObject();
            Singleton<SkyBoxAndExposureDataManager>.Instance.SetVolumeProfile(m_themesController.GetThemeSetting(m_activeThemeIndex).volumeProfileIndex);
            Singleton<LightDataManager>.Instance.SetActiveThemeIndex(m_activeThemeIndex);

            // Custom themes are taken to be the last customThemes.Length entries, so Background
            // settings is enabled only for them. With 5 themes and 2 custom, indices 3 and 4
            // enable it (5 - 2 = 3 < index + 1) and indices 0 to 2 disable it. This rule uses
            // position, not the twoSurface flag that PopulateThemes checks.
            if ((m_themes.themes.Length - m_themes.customThemes.Length) < (m_activeThemeIndex + 1))
            {
                EnableButton(m_backgroundSettingsButton, m_backgroundSettingsButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
            else
            {
                DisableButton(m_backgroundSettingsButton,m_backgroundSettingsButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
        }

        private void EnableButton(Button button,TextMeshProUGUI textMeshProUGUI)
        {
            button.interactable = true;
            textMeshProUGUI.color = Color.white;
        }
        private void DisableButton(Button button,TextMeshProUGUI textMeshProUGUI)
        {
            button.interactable = false;
            textMeshProUGUI.color = Color.gray;
        }

        /// <summary>
        /// Marks only the button at _themeIndex. Plain buttons show the first child of their Icon
        /// object. Two-surface buttons, which have IconViewport instead, show GreenTick. Buttons
        /// with neither child are left unchanged.
        /// </summary>
        private void UpdateThemeUI(int _themeIndex)
        {
            for (int i = 0; i < m_themeButtons.Count; i++)
            {
                if (m_themeButtons[i].transform.Find("Icon"))
                {
                    m_themeButtons[i].transform.Find("Icon").GetChild(0).gameObject.SetActive(i == _themeIndex);
                }
                else if (m_themeButtons[i].transform.Find("IconViewport"))
                {
                    m_themeButtons[i].transform.Find("GreenTick").gameObject.SetActive(i == _themeIndex);
                }
            }
        }

        private void ClickedOkButton()
        {
            // Applies the edited theme and returns to the single view. Cancel instead restores the
            // last saved theme through SetLastSavedTheme.
            m_themesController.ApplyTheme();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        private void ClickedCancelButton()
        {
            m_themesController.SetLastSavedTheme();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        /// <summary>
        /// Assigning isOn raises onValueChanged when the value actually changes, which runs
        /// ClickedInfomationPanelEnableToggle and therefore ApplyTheme. The panel object is then
        /// set to match either way, so it is right even when the toggle already held that value.
        /// </summary>
        public void SetImhToggleState(ImhPngSetting imhPngSetting)
        {
            m_imfomationPanelEnableToggle.isOn = imhPngSetting.imhPanelEnable;
            m_themesController.GetImhObject().SetActive(m_imfomationPanelEnableToggle.isOn);
        }

        /// <summary>
        /// Works like the ImhPngSetting overload but takes a plain flag, with the same
        /// onValueChanged side effect.
        /// </summary>
        public void SetImhToggleState(bool state)
        {
            m_imfomationPanelEnableToggle.isOn = state;
            m_themesController.GetImhObject().SetActive(m_imfomationPanelEnableToggle.isOn);
        }

        /// <summary>
        /// Restores an active theme without calling ChangeTheme. It syncs the light and volume
        /// singletons, the tick marks, the highlighted button and the Background settings button to
        /// the index, using the same position rule as ClickedTheme. The index must have a matching
        /// button.
        /// </summary>
        public void SetActiveTheme(int _themeIndex)
        {
            m_activeThemeIndex = _themeIndex;

            Singleton<LightDataManager>.Instance.SetSelectedThemeLightObjectList();

            Singleton<SkyBoxAndExposureDataManager>.Instance.m_volumeProfileList = m_themesController.GetThemes(m_activeThemeIndex).volumeProfile;

            Singleton<SkyBoxAndExposureDataManager>.Instance.SetVolumeObject();
            Singleton<SkyBoxAndExposureDataManager>.Instance.SetVolumeProfile(m_themesController.GetThemeSetting(m_activeThemeIndex).volumeProfileIndex);
            Singleton<LightDataManager>.Instance.SetActiveThemeIndex(m_activeThemeIndex);
            UpdateThemeUI(_themeIndex);

           lastHighlightedThemeButton = m_themeButtons[m_activeThemeIndex];

           if ((m_themes.themes.Length - m_themes.customThemes.Length) < (m_activeThemeIndex + 1))
           {
               EnableButton(m_backgroundSettingsButton, m_backgroundSettingsButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
           }
           else
           {
               DisableButton(m_backgroundSettingsButton, m_backgroundSettingsButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
           }
        }

        /// <summary>
        /// Copies sprites from the chosen entries of the two-surface selection lists onto the
        /// active theme's composite button. floorIndex and wallIndex must be valid in floorButtons
        /// and wallButtons, and each of those buttons needs an Icon child with an Image.
        /// </summary>
        public void SetCustomThemeIcon(List<Button> floorButtons, List<Button> wallButtons, int floorIndex, int wallIndex)
        {
            if (Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount - 1 == floorIndex)
            {
                m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/NothingFloor").gameObject.SetActive(true);
            }
            else
            {
                m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/NothingFloor").gameObject.SetActive(false);
            }

            if (Singleton<TwoSurfaceThemes>.Instance.initialWallsCount - 1 == wallIndex)
            {
                m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/NothingWall").gameObject.SetActive(true);
            }
            else
            {
                m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/NothingWall").gameObject.SetActive(false);
            }

            m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/WallIcon").GetComponent<Image>().sprite = wallButtons[wallIndex].transform.Find("Icon").GetComponent<Image>().sprite;
            m_themeButtons[m_activeThemeIndex].transform.Find("IconViewport/FloorIcon").GetComponent<Image>().sprite = floorButtons[floorIndex].transform.Find("Icon").GetComponent<Image>().sprite;

        }
        /// <summary>
        /// カスタムテーマのアイコンを変える
        /// </summary>
        /// <param name="surfaceType"></param>
        /// <param name="themeIndex"></param>
        /// <param name="twoSurfaceThemeIndex"></param>
        public void SetRemoveThemeIcon(ThemeUI2SurfaceController.TWOSURFACE surfaceType,int themeIndex,int twoSurfaceThemeIndex)
        {
            // Updates only one half of the button at themeIndex. Wall and user-PNG wall kinds take
            // the wall branch, and floor kinds take the floor branch. Each branch applies the
            // count - 1 "nothing" rule and takes the sprite from GetTwoSurfaceIcon with the given
            // kind. Any other kind changes nothing.
            if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Wall || surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
            {
                if (Singleton<TwoSurfaceThemes>.Instance.initialWallsCount - 1 == twoSurfaceThemeIndex)
                {
                    m_themeButtons[themeIndex].transform.Find("IconViewport/NothingWall").gameObject.SetActive(true);
                }
                else
                {
                    m_themeButtons[themeIndex].transform.Find("IconViewport/NothingWall").gameObject.SetActive(false);
                }
                m_themeButtons[themeIndex].transform.Find("IconViewport/WallIcon").GetComponent<Image>().sprite = themeUI2SurfaceController.GetTwoSurfaceIcon(surfaceType, twoSurfaceThemeIndex);

            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Floor || surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
            {
                if (Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount - 1 == twoSurfaceThemeIndex)
                {
                    m_themeButtons[themeIndex].transform.Find("IconViewport/NothingFloor").gameObject.SetActive(true);
                }
                else
                {
                    m_themeButtons[themeIndex].transform.Find("IconViewport/NothingFloor").gameObject.SetActive(false);
                }
                m_themeButtons[themeIndex].transform.Find("IconViewport/FloorIcon").GetComponent<Image>().sprite = themeUI2SurfaceController.GetTwoSurfaceIcon(surfaceType, twoSurfaceThemeIndex);
            }
        }

        public void SaveLightSettings()
        {
            // These three methods pass straight through to ThemeController. ResetLight adds
            // m_activeThemeIndex, so it resets a light of the theme selected in this menu.
            m_themesController.SaveLightSettings();
        }

        public void ResetLight(int _lightIndex)
        {
            m_themesController.ResetLight(m_activeThemeIndex, _lightIndex);
        }

        public void SetLastSavedLightSettings()
        {
            m_themesController.SetLastSavedLightSettings();
        }
    }
}
