/*
 * Drives a settings panel that picks a wall theme and a floor theme. It builds one button per
 * entry in the TwoSurfaceThemes singleton's walls and floors lists, plus an "Add" button while the
 * number of user PNG entries is under a limit, and it applies each pick through ThemeController
 * and PNGFileBrowser. Each surface keeps three snapshots of surface type, file path and index.
 * Clicks write the active set; opening or confirming a select sub-panel copies active into prev;
 * OK on the main panel copies active into both prev and initial and saves. Cancel restores prev on
 * a sub-panel and initial on the main panel. Initialize must run before any panel opens, because
 * it fills the button lists that the other methods index.
 */
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using SRDPlayer;
using SRDPlayer.MouseSupport;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization.Components;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
  public class ThemeUI2SurfaceController : MonoBehaviour
    {
        /// <summary>
        /// Floor and Wall mark built-in entries, and the UserPng values mark entries backed by a
        /// PNG file. The code treats Floor and UserPngFloor as the floor side, and Wall and
        /// UserPngWall as the wall side.
        /// </summary>
        public enum TWOSURFACE
        {
            Floor,
            Wall,
            UserPngFloor,
            UserPngWall,
        }

        [Header("Wall Theme")]
        [SerializeField]
        private Button m_wallThemeButtonTemplate;
        [SerializeField]
        private Button m_wallAddButtonTemplate;
        [SerializeField]
        private GameObject m_wallLeftArrow;
        [SerializeField]
        private GameObject m_wallRightArrow;

        [SerializeField]
        private GameObject m_wallUserPngPrefab;
        [SerializeField]
        private SelectThemeMouseScroll m_wallMouseScroll;
        [SerializeField]
        private Menu m_wallSelectMenu;
        [SerializeField]
        public Image m_wallIcon;

        [Header("Floor Theme")]
        [SerializeField]
        private Button m_floorThemeButtonTemplate;
        [SerializeField]
        private GameObject m_floorLeftArrow;
        [SerializeField]
        private GameObject m_floorRightArrow;

        [SerializeField]
        private GameObject m_floorUserPngPrefab;
        [SerializeField]
        private SelectThemeMouseScroll m_floorMouseScroll;
        [SerializeField]
        private Menu m_floorSelectMenu;
        [SerializeField]
        public Image m_floorIcon;

        [Header("UI")]
        [SerializeField]
        private Button m_cancelButton;
        [SerializeField]
        private Button m_okButton;
        [SerializeField]
        private Button m_wallSelectButton;
        [SerializeField]
        private Button m_wallOkButton;
        [SerializeField]
        private Button m_wallCancelButton;
        [SerializeField]
        private Button m_floorSelectButton;
        [SerializeField]
        private Button m_floorOkButton;
        [SerializeField]
        private Button m_floorCancelButton;
        [SerializeField]
        private Button m_wallDeleteButton;
        [SerializeField]
        private Button m_floorDeleteButton;
        [SerializeField]
        private TextMeshProUGUI m_wallFileName;
        [SerializeField]
        private TextMeshProUGUI m_floorFileName;
        [SerializeField]
        private Button m_wallDecideDelete;
        [SerializeField]
        private Button m_wallDecideCancel;
        [SerializeField]
        private Button m_floorDecideDelete;
        [SerializeField]
        private Button m_floorDecideCancel;
        [SerializeField]
        private ThemeUIController themeUIController;

        [Header("Dependencies")]
        [SerializeField]
        private ThemeLightController m_themeLightController;
        [SerializeField]
        private Menu m_wallDeleteMenu;
        [SerializeField]
        private Menu m_floorDeleteMenu;
        /// <summary>
        /// Maximum number of entries allowed past initialWallsCount or initialFloorsCount. Once
        /// count minus initial count reaches this value, the Add button is not created, or it is
        /// destroyed.
        /// </summary>
        [SerializeField]
        private int userPngLimitCount;

        /// <summary>
        /// Kept parallel to the walls and floors data lists: button i stands for entry i, so a
        /// theme index can index either list. The Add buttons are never put into these lists.
        /// </summary>
        private List<Button> m_wallThemeButtons = new List<Button>();
        private List<Button> m_floorThemeButtons = new List<Button>();
        private Menu m_menu;
        private ThemeController m_themesController;
        private AddLocalization m_localization;
        private Themes m_themes;

        /// <summary>
        /// Active fields hold what is shown now. The prev fields hold a snapshot taken when a
        /// select sub-panel opens or is confirmed. The initial fields hold a snapshot taken at the
        /// last main-panel OK or delete.
        /// </summary>
        [HideInInspector]
        public int m_activeWallThemeIndex;
        [HideInInspector]
        public int m_activeFloorThemeIndex;
        [HideInInspector]
        public int m_initialWallThemeIndex;
        [HideInInspector]
        public int m_prevWallThemeIndex;
        [HideInInspector]
        public int m_prevFloorThemeIndex;
        [HideInInspector]
        public int m_initialFloorThemeIndex;
        [HideInInspector]
        public TWOSURFACE m_prevWallSurfaceType;
        [HideInInspector]
        public TWOSURFACE m_prevFloorSurfaceType;
        [HideInInspector]
        public TWOSURFACE m_initialWallSurfaceType;
        [HideInInspector]
        public TWOSURFACE m_initialFloorSurfaceType;
        [HideInInspector]
        public TWOSURFACE m_activeWallSurfaceType;
        [HideInInspector]
        public TWOSURFACE m_activeFloorSurfaceType;
        [HideInInspector]
        public string m_prevWallFilePath;
        [HideInInspector]
        public string m_prevFloorFilePath;
        [HideInInspector]
        public string m_initialWallFilePath;
        [HideInInspector]
        public string m_initialFloorFilePath;
        [HideInInspector]
        public string m_activeWallFilePath;
        [HideInInspector]
        public string m_activeFloorFilePath;

        /// <summary>
        /// Hold the button that gets first focus when a select panel opens or a new entry is added.
        /// </summary>
        private Selectable lastHighlightedFloorThemeButton;
        private Selectable lastHighlightedWallThemeButton;
        private SelectThemeMouseScroll m_floorScroller;
        private SelectThemeMouseScroll m_wallScroller;
        /// <summary>
        /// Created by PopulateThemes only while under userPngLimitCount, so they stay null when the
        /// limit was already reached at build time.
        /// </summary>
        private Button _addFloorPngButton;
        private Button _addWallPngButton;

        /// <summary>
        /// Subscribing only while enabled means the back action reaches GoBack only while this
        /// object is active.
        /// </summary>
        void OnEnable()
        {
            Controls.BackButtonPressedAction += GoBack;
        }

        void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }

        /// <summary>
        /// Dispatches the back action by the current menu category. On the main panel it cancels
        /// the whole edit, on either select panel it cancels the sub-panel, and on a delete
        /// confirmation it returns to the select panel. Any other category is ignored.
        /// </summary>
        private void GoBack()
        {
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.TWOSURFACESETTING)
            {
                ClickedCancelButton();
            }
            else if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.TWOSURFACE_WALL_SELECT)
            {
                ClickedTwoSurfaceCancelButton();
            }
            else if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.TWOSURFACE_FLOOR_SELECT)
            {
                ClickedTwoSurfaceCancelButton();
            }
            else if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.TWOSURFACE_WALL_DELETE)
            {
                m_wallDeleteMenu.GoToParentMenu();
            }
            else if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.TWOSURFACE_FLOOR_DELETE)
            {
                m_floorDeleteMenu.GoToParentMenu();
            }
        }

        /// <summary>
        /// Stores the dependencies, wires the fixed buttons and builds both button lists.
        /// AddListeners adds listeners without removing any, so calling this twice would make each
        /// fixed button fire twice. The theme data is handed to ThemeController before the buttons
        /// are built from the same lists.
        /// </summary>
        public void Initialize(ThemeController _themesController, AddLocalization _localization, Themes _themes)
        {

            m_menu = GetComponent<Menu>();
            m_themesController = _themesController;
            m_localization = _localization;
            m_themes = _themes;

            // The templates are only cloned; hiding them keeps them out of the visible list.
            // PopulateThemes activates each clone explicitly.
            m_wallAddButtonTemplate.gameObject.SetActive(false);
            m_wallThemeButtonTemplate.gameObject.SetActive(false);
            m_floorThemeButtonTemplate.gameObject.SetActive(false);

            AddListeners();
            List<TwoSurfaceThemes.TwoSurfaceParam> floorParams = Singleton<TwoSurfaceThemes>.Instance.floors;
            List<TwoSurfaceThemes.TwoSurfaceParam> wallParams = Singleton<TwoSurfaceThemes>.Instance.walls;
            m_themesController.LoadTwoSurfaceTheme(floorParams, wallParams);
            
            PopulateThemes(
                m_wallThemeButtonTemplate,
                m_wallThemeButtons,
                m_wallLeftArrow,
                m_wallRightArrow,
                wallParams,
                TWOSURFACE.Wall
            );
            
            PopulateThemes(
                m_floorThemeButtonTemplate,
                m_floorThemeButtons,
                m_floorLeftArrow,
                m_floorRightArrow,
                floorParams,
                TWOSURFACE.Floor
            );
        }
        
        /// <summary>
        /// Hooks the select panels' activation so focus jumps to the active entry. The true
        /// argument also finds scrollers on inactive children, because the select menus can be
        /// inactive when Start runs.
        /// </summary>
        private void Start()
        {
            m_floorSelectMenu.m_OnActivateEvent.AddListener(() =>
            {
                PanelActivated(TWOSURFACE.Floor);
            });

            m_wallSelectMenu.m_OnActivateEvent.AddListener(() =>
            {
                PanelActivated(TWOSURFACE.Wall);
            });

            m_floorScroller = m_floorSelectMenu.gameObject.GetComponentInChildren<SelectThemeMouseScroll>(true);
            m_wallScroller = m_wallSelectMenu.gameObject.GetComponentInChildren<SelectThemeMouseScroll>(true);
        }

        /// <summary>
        /// Sets the button of the active index as the panel's first selected object, so keyboard or
        /// controller focus starts on the current pick, then scrolls to it. The button list must be
        /// non-empty and the active index must be in range, or the list indexing throws.
        /// </summary>
        private void PanelActivated(TWOSURFACE surfaceType)
        {
            if (surfaceType == TWOSURFACE.Wall || surfaceType == TWOSURFACE.UserPngWall)
            {
                if (lastHighlightedWallThemeButton == null)
                {
                    lastHighlightedWallThemeButton = m_wallThemeButtons[0];
                }
                lastHighlightedWallThemeButton = m_wallThemeButtons[m_activeWallThemeIndex];
                m_wallSelectMenu.m_FirstSelectedGameObject = lastHighlightedWallThemeButton.gameObject;
                m_wallSelectMenu.UpdateFirstSelectable();
                if(m_wallScroller)
                {
                    m_wallScroller.KeyboardControllerScroll(true, true);
                }
            }
            else if (surfaceType == TWOSURFACE.Floor || surfaceType == TWOSURFACE.UserPngFloor)
            {
                if (lastHighlightedFloorThemeButton == null)
                {
                    lastHighlightedFloorThemeButton = m_floorThemeButtons[0];
                }
                lastHighlightedFloorThemeButton = m_floorThemeButtons[m_activeFloorThemeIndex];
                m_floorSelectMenu.m_FirstSelectedGameObject = lastHighlightedFloorThemeButton.gameObject;
                m_floorSelectMenu.UpdateFirstSelectable();
                if(m_floorScroller)
                {
                    m_floorScroller.KeyboardControllerScroll(true, true);
                }
            }
        }

        /// <summary>
        /// Called after a new entry has been appended to the walls or floors list. It builds a
        /// button for that last entry only instead of rebuilding the whole list. The limit check
        /// counts the new entry: with initialWallsCount 5 and a limit of 3, the third added PNG
        /// makes the count 8, and 8 - 5 = 3 &gt;= 3, so the Add button is destroyed.
        /// </summary>
        public void AddTwoSurfaceButton(TWOSURFACE surfaceType)
        {
            Singleton<ThemeController>.Instance.GetCurrentModelCustomIndex();
            if (surfaceType == TWOSURFACE.UserPngWall)
            {
                if (Singleton<TwoSurfaceThemes>.Instance.walls.Count - Singleton<TwoSurfaceThemes>.Instance.initialWallsCount >= userPngLimitCount)
                {
                    Destroy(_addWallPngButton.gameObject);
                }

                List<TwoSurfaceThemes.TwoSurfaceParam> surface = Singleton<TwoSurfaceThemes>.Instance.walls;
                // The new entry is the last in the data list, so its index equals the button's
                // future position in m_wallThemeButtons. The closure below keeps this per-button
                // copy.
                int _index = surface.Count - 1;
                Button btn = Instantiate(m_wallThemeButtonTemplate, m_wallThemeButtonTemplate.transform.parent);
                // The name is the entry name plus its 1-based position; for example, an entry at
                // index 6 gets " 7" appended.
                btn.name = surface[_index].name + " " + (_index + 1);
                btn.transform.GetChild(0).GetComponent<Image>().sprite = surface[_index].icon;
                // User PNG entries show the file name without its extension and disable
                // LocalizeStringEvent so localization does not overwrite that text. Built-in
                // entries get their localized key instead.
                if(surface[_index].isUserPNG)
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = false;
                    btn.GetComponentInChildren<TextMeshProUGUI>().text = Path.GetFileNameWithoutExtension(surface[_index].name);
                }
                else
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = true;
                    m_localization.setTextProperties(btn.GetComponentInChildren<TextMeshProUGUI>(), surface[_index].nameKey);
                }
                // Every button added here routes to ClickedUserPngTheme with UserPngWall. The png
                // path is read from the live list when the button is clicked.
                btn.onClick.AddListener(() =>
                {
                    ClickedUserPngTheme(_index, m_wallThemeButtons, surfaceType, surface[_index].pngPath);
                });
                btn.gameObject.SetActive(true);
                m_wallThemeButtons.Add(btn);
                if (_addWallPngButton != null)
                {
                    // Keeps the Add button after the new entry in sibling order, so it stays at
                    // the end of the layout.
                    _addWallPngButton.transform.SetAsLastSibling();
                }
                
                // The list view is reset to its start, so the left arrow hides. The right arrow
                // shows only above 3 entries: 4 entries show it, 3 do not. The count excludes the
                // Add button.
                m_wallLeftArrow.SetActive(false);
                m_wallRightArrow.SetActive(surface.Count > 3);
                m_wallMouseScroll.Initial();
                // Refocuses on the newest button after a 0.05 second delay. Invoke finds the
                // method by its string name, so renaming CallUpdateWallSelectable without updating
                // this string stops the call.
                Invoke("CallUpdateWallSelectable", 0.05f);
            }
            else if (surfaceType == TWOSURFACE.UserPngFloor)
            {
                if (Singleton<TwoSurfaceThemes>.Instance.floors.Count - Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount >= userPngLimitCount)
                {
                    Destroy(_addFloorPngButton.gameObject);
                }
                
                List<TwoSurfaceThemes.TwoSurfaceParam> surface = Singleton<TwoSurfaceThemes>.Instance.floors;
                // The floor branch mirrors the wall branch, using the floors list, the floor
                // template and the floor Add button.
                int _index = surface.Count - 1;
                Button btn = Instantiate(m_floorThemeButtonTemplate, m_floorThemeButtonTemplate.transform.parent);
                btn.name = surface[_index].name + " " + (_index + 1);
                btn.transform.GetChild(0).GetComponent<Image>().sprite = surface[_index].icon;
                if(surface[_index].isUserPNG)
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = false;
                    btn.GetComponentInChildren<TextMeshProUGUI>().text = Path.GetFileNameWithoutExtension(surface[_index].name);
                }
                else
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = true;
                    m_localization.setTextProperties(btn.GetComponentInChildren<TextMeshProUGUI>(), surface[_index].nameKey);
                }
                btn.onClick.AddListener(() =>
                {
                    // Floor buttons added here route to ClickedUserPngTheme with UserPngFloor.
                    ClickedUserPngTheme(_index, m_floorThemeButtons, surfaceType, surface[_index].pngPath);
                });
                btn.gameObject.SetActive(true);
                m_floorThemeButtons.Add(btn);
                if (_addFloorPngButton != null)
                {
                    _addFloorPngButton.transform.SetAsLastSibling();
                }
                
                m_floorLeftArrow.SetActive(false);
                m_floorRightArrow.SetActive(surface.Count > 3);
                m_floorMouseScroll.Initial();
                // The same delayed refocus by method name as for the wall list.
                Invoke("CallUpdateFloorSelectable", 0.05f);
            }
        }

        /// <summary>
        /// Focuses the last button in the wall list, which after AddTwoSurfaceButton is the newly
        /// added entry, then scrolls it into view.
        /// </summary>
        private void CallUpdateWallSelectable()
        {
            if (lastHighlightedWallThemeButton == null)
            {
                lastHighlightedWallThemeButton = m_wallThemeButtons[0];
            }
            lastHighlightedWallThemeButton = m_wallThemeButtons[m_wallThemeButtons.Count - 1];
            m_wallSelectMenu.m_FirstSelectedGameObject = lastHighlightedWallThemeButton.gameObject;
            m_wallSelectMenu.UpdateFirstSelectable();
            if(m_wallScroller)
            {
                m_wallScroller.KeyboardControllerScroll(true, true);
            }
        }

        /// <summary>
        /// Floor counterpart of CallUpdateWallSelectable: focuses the newest floor button and
        /// scrolls to it.
        /// </summary>
        private void CallUpdateFloorSelectable()
        {
            if (lastHighlightedFloorThemeButton == null)
            {
                lastHighlightedFloorThemeButton = m_floorThemeButtons[0];
            }
            lastHighlightedFloorThemeButton = m_floorThemeButtons[m_floorThemeButtons.Count - 1];
            m_floorSelectMenu.m_FirstSelectedGameObject = lastHighlightedFloorThemeButton.gameObject;
            m_floorSelectMenu.UpdateFirstSelectable();
            if(m_floorScroller)
            {
                m_floorScroller.KeyboardControllerScroll(true, true);
            }
        }

        /// <summary>
        /// Rebuilds one surface's buttons: it destroys the old clones, then clones the template
        /// once per entry in data-list order, so button i matches entry i. Each button is wired to
        /// ClickedUserPngTheme or ClickedTheme by the entry's isUserPNG flag. It then adds an Add
        /// button if under the limit. It does not destroy an existing Add button, so callers that
        /// rebuild remove it first.
        /// </summary>
        private void PopulateThemes(Button surfaceButton, List<Button> _themeButtons, GameObject leftArrow, GameObject rightArrow,  List<TwoSurfaceThemes.TwoSurfaceParam> surface, TWOSURFACE surfaceType)
        {
            foreach (Button btn in _themeButtons)
            {
                Destroy(btn.gameObject);
            }

            _themeButtons.Clear();
            for (int i = 0; i < surface.Count; i++)
            {
                // A C# for loop shares one variable across iterations, so copying i into a local
                // gives each click lambda its own index.
                int _index = i;
                Button btn = Instantiate(surfaceButton, surfaceButton.transform.parent);
                btn.name = surface[i].name + " " + (i + 1);
                btn.transform.GetChild(0).GetComponent<Image>().sprite = surface[i].icon;
                // Sets the localized key for every entry. For user PNG entries the event is then
                // disabled and the text replaced with the file name.
                m_localization.setTextProperties(btn.GetComponentInChildren<TextMeshProUGUI>(), surface[i].nameKey);
                if (surface[i].isUserPNG)
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = false;
                    btn.GetComponentInChildren<TextMeshProUGUI>().text = Path.GetFileNameWithoutExtension(surface[i].name);
                    // Copied into a local when the button is built, so the click passes the path
                    // the entry had at build time.
                    string pngPath = surface[i].pngPath;
                    // PopulateThemes receives only Wall or Floor. A user PNG entry in the wall
                    // list is tagged UserPngWall, and one in the floor list is tagged
                    // UserPngFloor.
                    if (surfaceType == TWOSURFACE.Wall)
                    {
                        btn.onClick.AddListener(() =>
                        {
                            ClickedUserPngTheme(_index, _themeButtons, TWOSURFACE.UserPngWall, pngPath);
                        });
                    }
                    else if (surfaceType == TWOSURFACE.Floor)
                    {
                        btn.onClick.AddListener(() =>
                        {
                            ClickedUserPngTheme(_index, _themeButtons, TWOSURFACE.UserPngFloor, pngPath);
                        });
                    }
                }
                else
                {
                    btn.GetComponentInChildren<TextMeshProUGUI>().gameObject.GetComponent<LocalizeStringEvent>().enabled = true;
                    // Built-in entries carry the surfaceType passed in, Wall or Floor, to
                    // ClickedTheme.
                    btn.onClick.AddListener(() =>
                    {
                        ClickedTheme(_index, _themeButtons, surfaceType);
                    });
                }
                btn.gameObject.SetActive(true);
                _themeButtons.Add(btn);
            }

            if (surfaceType == TWOSURFACE.Wall)
            {
                // Example: with a limit of 3, initialWallsCount 5 and 7 walls, 7 - 5 = 2 < 3, so
                // an Add button is created.
                if (Singleton<TwoSurfaceThemes>.Instance.walls.Count - Singleton<TwoSurfaceThemes>.Instance.initialWallsCount < userPngLimitCount)
                {
                    _addWallPngButton = Instantiate(m_wallAddButtonTemplate, surfaceButton.transform.parent);
                    _addWallPngButton.name = "WallAddPng";
                    _addWallPngButton.transform.GetChild(0).GetComponent<Image>().sprite = m_themes.addPngIcon;
                    m_localization.setTextProperties(_addWallPngButton.GetComponentInChildren<TextMeshProUGUI>(), "Add");
                    // The Add button clone drops its GreenTick object, so it has no selection
                    // tick.
                    Destroy(_addWallPngButton.transform.GetChild(0).transform.Find("GreenTick").gameObject);
                    _addWallPngButton.onClick.AddListener(() =>
                    {
                        ClickedAddPngButton(TWOSURFACE.UserPngWall);
                    });
                    _addWallPngButton.gameObject.SetActive(true);
                }
            }
            else if (surfaceType == TWOSURFACE.Floor)
            {
                // The floor Add button is cloned from the floor theme template passed in as
                // surfaceButton. The wall Add button uses m_wallAddButtonTemplate.
                if (Singleton<TwoSurfaceThemes>.Instance.floors.Count - Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount < userPngLimitCount)
                {
                    _addFloorPngButton = Instantiate(surfaceButton, surfaceButton.transform.parent);
                    _addFloorPngButton.name = "FloorAddPng";
                    _addFloorPngButton.transform.GetChild(0).GetComponent<Image>().sprite = m_themes.addPngIcon;
                    m_localization.setTextProperties(_addFloorPngButton.GetComponentInChildren<TextMeshProUGUI>(), "Add");
                    Destroy(_addFloorPngButton.transform.GetChild(0).transform.Find("GreenTick").gameObject);
                    _addFloorPngButton.onClick.AddListener(() =>
                    {
                        ClickedAddPngButton(TWOSURFACE.UserPngFloor);
                    });
                    _addFloorPngButton.gameObject.SetActive(true);
                }
            }

            // The left arrow starts hidden, and the right arrow shows only when there are more
            // than 3 entries, as in AddTwoSurfaceButton.
            leftArrow.SetActive(false);
            rightArrow.SetActive(surface.Count > 3);
        }

        /// <summary>
        /// Handles a click on a built-in entry. It records the active type and index, updates the
        /// delete button, refreshes the preview icon and name, and moves the tick. It then asks
        /// ThemeController to switch the surface. The active file path is left unchanged.
        /// </summary>
        private void ClickedTheme(int _themeIndex, List<Button> _themeButtons,TWOSURFACE surfaceType)
        {
            if (surfaceType == TWOSURFACE.Wall)
            {
                m_activeWallSurfaceType = surfaceType;
                m_activeWallThemeIndex = _themeIndex;

                WallButtonInteractableJudge();
            }
            else if (surfaceType == TWOSURFACE.Floor)
            {
                m_activeFloorSurfaceType = surfaceType;
                m_activeFloorThemeIndex = _themeIndex;
                
                FloorButtonInteractableJudge();
            }

            SetTwoSurfaceIconAndFileName(surfaceType, _themeIndex);
            UpdateThemeUI(_themeIndex, _themeButtons);
            m_themesController.TwoSurfaceChangeTheme(_themeIndex, surfaceType);
        }

        /// <summary>
        /// Handles a click on a user PNG entry. Besides type and index it records the source path.
        /// PNGFileBrowser applies the PNG before ThemeController switches the theme.
        /// </summary>
        private void ClickedUserPngTheme(int _themeIndex, List<Button> _themeButtons, TWOSURFACE surfaceType, string srcFilePath)
        {
            if (surfaceType == TWOSURFACE.UserPngWall)
            {
                m_activeWallSurfaceType = surfaceType;
                m_activeWallFilePath = srcFilePath;
                m_activeWallThemeIndex = _themeIndex;

                WallButtonInteractableJudge();
            }
            else if (surfaceType == TWOSURFACE.UserPngFloor)
            {
                m_activeFloorSurfaceType = surfaceType;
                m_activeFloorFilePath = srcFilePath;
                m_activeFloorThemeIndex = _themeIndex;

                FloorButtonInteractableJudge();
            }
            
            SetTwoSurfaceIconAndFileName(surfaceType, _themeIndex);
            UpdateThemeUI(_themeIndex, _themeButtons);
            Singleton<PNGFileBrowser>.Instance.ApplyTwoSurfacePNG(srcFilePath, surfaceType);
            m_themesController.TwoSurfaceChangeTheme(_themeIndex, surfaceType);
        }

        /// <summary>
        /// Shows the first grandchild of the first child only on the button at _themeIndex and
        /// hides it on every other button. For example, index 2 of 5 buttons turns on only button
        /// 2's marker. An index outside the list hides them all.
        /// </summary>
        private void UpdateThemeUI(int _themeIndex, List<Button> _themeButtons)
        {
            for (int i = 0; i < _themeButtons.Count; i++)
            {
                _themeButtons[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(i == _themeIndex);
            }
        }

        /// <summary>
        /// Wires the fixed buttons. The delete buttons open the select menus' child menu, which is
        /// the confirmation step. The decide buttons either delete or return to the parent menu.
        /// </summary>
        private void AddListeners()
        {
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_wallSelectButton.onClick.AddListener(ClickedWallSelectButton);
            m_wallOkButton.onClick.AddListener(ClickedTwoSurfaceOkButton);
            m_wallCancelButton.onClick.AddListener(ClickedTwoSurfaceCancelButton);
            m_floorSelectButton.onClick.AddListener(ClickedFloorSelectButton);
            m_floorOkButton.onClick.AddListener(ClickedTwoSurfaceOkButton);
            m_floorCancelButton.onClick.AddListener(ClickedTwoSurfaceCancelButton);
            m_wallDeleteButton.onClick.AddListener(m_wallSelectMenu.GoToChildMenu);
            m_floorDeleteButton.onClick.AddListener(m_floorSelectMenu.GoToChildMenu);
            m_wallDecideDelete.onClick.AddListener(ClickedWallDeleteButton);
            m_wallDecideCancel.onClick.AddListener(m_wallDeleteMenu.GoToParentMenu);
            m_floorDecideDelete.onClick.AddListener(ClickedFloorDeleteButton);
            m_floorDecideCancel.onClick.AddListener(m_floorDeleteMenu.GoToParentMenu);
        }
        
        /// <summary>
        /// Tells PNGFileBrowser which surface the chosen PNG is for and that it belongs to the
        /// two-surface mode. Both fields are set before SelectedPNG runs.
        /// </summary>
        private void ClickedAddPngButton(TWOSURFACE surfaceType)
        {
            Singleton<PNGFileBrowser>.Instance.clickedAddSurfaceType = surfaceType;
            Singleton<PNGFileBrowser>.Instance.userPNG = PNGFileBrowser.UserPNG.TWOSURFACE;
            Singleton<PNGFileBrowser>.Instance.SelectedPNG();
        }

        /// <summary>
        /// Updates the summary icon and name for one surface. The icon comes from the button list
        /// through GetTwoSurfaceIcon, and the text comes from the data list. activeIndex must be
        /// valid in both, or indexing throws.
        /// </summary>
        public void SetTwoSurfaceIconAndFileName(TWOSURFACE type, int activeIndex)
        {
            if (type == TWOSURFACE.Floor || type == TWOSURFACE.UserPngFloor)
            {
                m_floorIcon.sprite = GetTwoSurfaceIcon(type, activeIndex);
                // A user PNG shows its file name without extension with localization off. A
                // built-in entry shows its localized nameKey.
                if(Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].isUserPNG)
                {
                    m_floorFileName.gameObject.GetComponent<LocalizeStringEvent>().enabled = false;
                    m_floorFileName.text = Path.GetFileNameWithoutExtension(Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].name);
                }
                else
                {
                    m_floorFileName.gameObject.GetComponent<LocalizeStringEvent>().enabled = true;
                    m_localization.setTextProperties(m_floorFileName, Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].nameKey);
                }
            }
            else if (type == TWOSURFACE.Wall || type == TWOSURFACE.UserPngWall)
            {
                m_wallIcon.sprite = GetTwoSurfaceIcon(type, activeIndex);
                if(Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].isUserPNG)
                {
                    m_wallFileName.gameObject.GetComponent<LocalizeStringEvent>().enabled = false;
                    m_wallFileName.text = Path.GetFileNameWithoutExtension(Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].name);
                }
                else
                {
                    m_wallFileName.gameObject.GetComponent<LocalizeStringEvent>().enabled = true;
                    m_localization.setTextProperties(m_wallFileName, Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].nameKey);
                }
            }
        }

        /// <summary>
        /// Deletes the active wall entry. The data entry is removed first, then the Add button and
        /// every button are destroyed and rebuilt from the shortened list, so the indices close up.
        /// Next the saved PNG record for the old index is removed and the surfaces are saved.
        /// Finally the button at the current theme's background wallIndex is clicked, so the active
        /// fields and the applied theme land on a valid entry.
        /// </summary>
        public void ClickedWallDeleteButton()
        {
            m_themesController.DeleteWallUserPng(m_activeWallThemeIndex);

            // PopulateThemes creates a new Add button without removing the old one, so the old one
            // is destroyed here.
            if (_addWallPngButton != null)
            {
                Destroy(_addWallPngButton.gameObject);
            }
            
            foreach (Button btn in m_wallThemeButtons)
            {
                Destroy(btn.gameObject);
            }
            m_wallThemeButtons.Clear();
            PopulateThemes(m_wallThemeButtonTemplate, m_wallThemeButtons, m_wallLeftArrow, m_wallRightArrow, Singleton<TwoSurfaceThemes>.Instance.walls, TWOSURFACE.Wall);

            // Read before the onClick below changes m_activeWallThemeIndex, so the record removed
            // is the deleted entry's index. m_activeWallSurfaceType is still the deleted entry's
            // type at this point.
            int _themeIndex = m_activeWallThemeIndex;
            Singleton<ThemeController>.Instance.RemoveCustomThemePngJson(m_activeWallSurfaceType, _themeIndex);
            m_themesController.SaveTwoSurface();

            var backgroundSetting = Singleton<ThemeController>.Instance.GetBackgroundSetting(Singleton<ThemeController>.Instance.GetThemeCurrentThemeName());
            // Invoking onClick runs the same path as a user click, ClickedTheme or
            // ClickedUserPngTheme. wallIndex must be within the rebuilt list.
            m_wallThemeButtons[backgroundSetting.wallIndex].onClick.Invoke();

            // Commits the new selection as both initial and prev, so neither cancel path restores
            // the deleted index.
            m_initialWallSurfaceType = m_activeWallSurfaceType;
            m_initialWallFilePath = m_activeWallFilePath;
            m_initialWallThemeIndex = m_activeWallThemeIndex;

            m_prevWallSurfaceType = m_activeWallSurfaceType;
            m_prevWallFilePath = m_activeWallFilePath;
            m_prevWallThemeIndex = m_activeWallThemeIndex;

            // The list shape changed, so the scroller is reset before returning from the
            // confirmation menu.
            m_wallMouseScroll.Initial();
            m_wallDeleteMenu.GoToParentMenu();
        }

        /// <summary>
        /// Floor counterpart of ClickedWallDeleteButton, in the same order: remove data, rebuild
        /// buttons, remove the saved record, save, re-click the background floorIndex, commit
        /// snapshots.
        /// </summary>
        public void ClickedFloorDeleteButton()
        {
            m_themesController.DeleteFloorUserPng(m_activeFloorThemeIndex);

            if (_addFloorPngButton != null)
            {
                Destroy(_addFloorPngButton.gameObject);
            }
            
            foreach (Button btn in m_floorThemeButtons)
            {
                Destroy(btn.gameObject);
            }
            m_floorThemeButtons.Clear();
            PopulateThemes(m_floorThemeButtonTemplate, m_floorThemeButtons, m_floorLeftArrow, m_floorRightArrow, Singleton<TwoSurfaceThemes>.Instance.floors, TWOSURFACE.Floor);

            // Captured before the re-click below changes the active floor index.
            int _themeIndex = m_activeFloorThemeIndex;
            Singleton<ThemeController>.Instance.RemoveCustomThemePngJson(m_activeFloorSurfaceType, _themeIndex);
            m_themesController.SaveTwoSurface();

            var backgroundSetting = Singleton<ThemeController>.Instance.GetBackgroundSetting(Singleton<ThemeController>.Instance.GetThemeCurrentThemeName());
            m_floorThemeButtons[backgroundSetting.floorIndex].onClick.Invoke();

            m_initialFloorSurfaceType = m_activeFloorSurfaceType;
            m_initialFloorFilePath = m_activeFloorFilePath;
            m_initialFloorThemeIndex = m_activeFloorThemeIndex;

            m_prevFloorSurfaceType = m_activeFloorSurfaceType;
            m_prevFloorFilePath = m_activeFloorFilePath;
            m_prevFloorThemeIndex = m_activeFloorThemeIndex;
            
            m_floorMouseScroll.Initial();
            m_floorDeleteMenu.GoToParentMenu();
        }

        /// <summary>
        /// Enables delete only for entries past initialWallsCount, which are the added ones. With
        /// initialWallsCount 5, index 5 gives 5 &lt; 6 and is enabled, while index 4 gives 5 &lt; 5
        /// and is disabled. The first TextMeshProUGUI under the button is recolored to match.
        /// </summary>
        public void WallButtonInteractableJudge()
        {
            if (Singleton<TwoSurfaceThemes>.Instance.initialWallsCount < (m_activeWallThemeIndex + 1))
            {
                EnableButton(m_wallDeleteButton, m_wallDeleteButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
            else
            {
                DisableButton(m_wallDeleteButton, m_wallDeleteButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
        }
        
        /// <summary>
        /// Same rule for the floor list, against initialFloorsCount.
        /// </summary>
        public void FloorButtonInteractableJudge()
        {
            if (Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount < (m_activeFloorThemeIndex + 1))
            {
                EnableButton(m_floorDeleteButton, m_floorDeleteButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
            else
            {
                DisableButton(m_floorDeleteButton, m_floorDeleteButton.GetComponentsInChildren<TextMeshProUGUI>()[0]);
            }
        }

        /// <summary>
        /// White text marks an enabled button, and gray text in DisableButton marks a disabled one.
        /// </summary>
        private void EnableButton(Button button, TextMeshProUGUI textMeshProUGUI)
        {
            button.interactable = true;
            textMeshProUGUI.color = Color.white;
        }

        private void DisableButton(Button button, TextMeshProUGUI textMeshProUGUI)
        {
            button.interactable = false;
            textMeshProUGUI.color = Color.gray;
        }

        /// <summary>
        /// Reverts both surfaces to the initial snapshot taken at the last OK or delete, then
        /// leaves to the lighting home menu. A user PNG is reapplied through PNGFileBrowser before
        /// ThemeController switches to it. A built-in entry only needs the switch.
        /// </summary>
        private void ClickedCancelButton()
        {
            UpdateThemeUI(m_initialWallThemeIndex, m_wallThemeButtons);
            UpdateThemeUI(m_initialFloorThemeIndex, m_floorThemeButtons);

            m_activeWallSurfaceType = m_initialWallSurfaceType;
            m_activeWallFilePath = m_initialWallFilePath;
            m_activeFloorSurfaceType = m_initialFloorSurfaceType;
            m_activeFloorFilePath = m_initialFloorFilePath;

            if (m_initialWallSurfaceType == TWOSURFACE.UserPngWall)
            {
                Singleton<PNGFileBrowser>.Instance.ApplyTwoSurfacePNG(m_initialWallFilePath, m_initialWallSurfaceType);
                m_themesController.TwoSurfaceChangeTheme(m_initialWallThemeIndex, m_initialWallSurfaceType);

                m_activeWallThemeIndex = m_initialWallThemeIndex;
                SetTwoSurfaceIconAndFileName(m_initialWallSurfaceType, m_activeWallThemeIndex);
            }
            else if(m_initialWallSurfaceType == TWOSURFACE.Wall)
            {
                m_themesController.TwoSurfaceChangeTheme(m_initialWallThemeIndex, m_initialWallSurfaceType);
                m_activeWallThemeIndex = m_initialWallThemeIndex;
                SetTwoSurfaceIconAndFileName(m_initialWallSurfaceType, m_activeWallThemeIndex);
            }

            if (m_initialFloorSurfaceType == TWOSURFACE.UserPngFloor)
            {
                Singleton<PNGFileBrowser>.Instance.ApplyTwoSurfacePNG(m_initialFloorFilePath, m_initialFloorSurfaceType);
                m_themesController.TwoSurfaceChangeTheme(m_initialFloorThemeIndex, m_initialFloorSurfaceType);

                m_activeFloorThemeIndex = m_initialFloorThemeIndex;
                SetTwoSurfaceIconAndFileName(m_initialFloorSurfaceType, m_activeFloorThemeIndex);
            }
            else if (m_initialFloorSurfaceType == TWOSURFACE.Floor)
            {
                m_themesController.TwoSurfaceChangeTheme(m_initialFloorThemeIndex, m_initialFloorSurfaceType);
                m_activeFloorThemeIndex = m_initialFloorThemeIndex;
                SetTwoSurfaceIconAndFileName(m_initialFloorSurfaceType, m_activeFloorThemeIndex);
            }
            // The delete buttons are re-evaluated because the active indices may have changed
            // above.
            WallButtonInteractableJudge();
            FloorButtonInteractableJudge();
            
            // Passes the restored active indices so the custom theme icon matches the reverted
            // choice.
            themeUIController.SetCustomThemeIcon(m_floorThemeButtons, m_wallThemeButtons, m_activeFloorThemeIndex,
                m_activeWallThemeIndex);

            BackToLightingHomeMenu();
        }

        /// <summary>
        /// Deactivates this panel's Menu, then asks MenuController to show the lighting home menu.
        /// </summary>
        private void BackToLightingHomeMenu()
        {
            GetComponent<Menu>().DeActivate();
            Singleton<MenuController>.Instance.GoToLightingHomeMenu();
        }
        
        /// <summary>
        /// Commits the edit. It saves the PNG record for both active indices, refreshes the custom
        /// theme icon, copies active into both prev and initial so later cancels keep this choice,
        /// saves the surfaces and leaves.
        /// </summary>
        private void ClickedOkButton()
        {
            Singleton<PNGFileBrowser>.Instance.SaveTwoSurfacePngJson(m_activeWallThemeIndex, m_activeFloorThemeIndex);
            
            themeUIController.SetCustomThemeIcon(m_floorThemeButtons, m_wallThemeButtons, m_activeFloorThemeIndex,
            m_activeWallThemeIndex);
            
            m_prevWallSurfaceType = m_activeWallSurfaceType;
            m_prevWallFilePath = m_activeWallFilePath;
            m_prevWallThemeIndex = m_activeWallThemeIndex;

            m_initialWallSurfaceType = m_activeWallSurfaceType;
            m_initialWallFilePath = m_activeWallFilePath;
            m_initialWallThemeIndex = m_activeWallThemeIndex;

            m_prevFloorSurfaceType = m_activeFloorSurfaceType;
            m_prevFloorFilePath = m_activeFloorFilePath;
            m_prevFloorThemeIndex = m_activeFloorThemeIndex;

            m_initialFloorSurfaceType = m_activeFloorSurfaceType;
            m_initialFloorFilePath = m_activeFloorFilePath;
            m_initialFloorThemeIndex = m_activeFloorThemeIndex;

            m_themesController.SaveTwoSurface();
            
            BackToLightingHomeMenu();
        }

        /// <summary>
        /// Accepts the open sub-panel's choice by copying active into prev only. Initial is
        /// untouched, so the main panel's Cancel can still revert everything. The main panel is
        /// then reactivated.
        /// </summary>
        private void ClickedTwoSurfaceOkButton()
        {
            if (m_wallSelectMenu.Active)
            {
                m_prevWallSurfaceType = m_activeWallSurfaceType;
                m_prevWallFilePath = m_activeWallFilePath;
                m_prevWallThemeIndex = m_activeWallThemeIndex;

                m_wallSelectMenu.DeActivate();
            }
            else if (m_floorSelectMenu.Active)
            {
                m_prevFloorSurfaceType = m_activeFloorSurfaceType;
                m_prevFloorFilePath = m_activeFloorFilePath;
                m_prevFloorThemeIndex = m_activeFloorThemeIndex;
                
                m_floorSelectMenu.DeActivate();
            }
            
            GetComponent<Menu>().Activate(false);
        }

        /// <summary>
        /// Reverts the open sub-panel to the prev snapshot taken when it opened or was last
        /// confirmed, applying a PNG first when needed. It also restores the ticks, active type,
        /// path and delete button state. Then it refreshes the custom icon and reactivates the main
        /// panel.
        /// </summary>
        private void ClickedTwoSurfaceCancelButton()
        {
            if (m_wallSelectMenu.Active)
            {
                if (m_prevWallSurfaceType == TWOSURFACE.UserPngWall)
                {
                    Singleton<PNGFileBrowser>.Instance.ApplyTwoSurfacePNG(m_prevWallFilePath, m_prevWallSurfaceType);
                    m_themesController.TwoSurfaceChangeTheme(m_prevWallThemeIndex, m_prevWallSurfaceType);
                    m_activeWallThemeIndex = m_prevWallThemeIndex;
                }
                else if (m_prevWallSurfaceType == TWOSURFACE.Wall)
                {
                    m_themesController.TwoSurfaceChangeTheme(m_prevWallThemeIndex, m_prevWallSurfaceType);
                    m_activeWallThemeIndex = m_prevWallThemeIndex;
                }
                
                // Passes the prev type so the wall or floor side is chosen correctly; the index
                // has just been restored from prev.
                SetTwoSurfaceIconAndFileName(m_prevWallSurfaceType, m_activeWallThemeIndex);
                UpdateThemeUI(m_prevWallThemeIndex, m_wallThemeButtons);
                m_activeWallSurfaceType = m_prevWallSurfaceType;
                m_activeWallFilePath = m_prevWallFilePath;
                WallButtonInteractableJudge();
                
                m_wallSelectMenu.DeActivate();
            }
            else if (m_floorSelectMenu.Active)
            {
                if (m_prevFloorSurfaceType == TWOSURFACE.UserPngFloor)
                {
                    Singleton<PNGFileBrowser>.Instance.ApplyTwoSurfacePNG(m_prevFloorFilePath, m_prevFloorSurfaceType);
                    m_themesController.TwoSurfaceChangeTheme(m_prevFloorThemeIndex, m_prevFloorSurfaceType);
                    m_activeFloorThemeIndex = m_prevFloorThemeIndex;
                }
                else if (m_prevFloorSurfaceType == TWOSURFACE.Floor)
                {
                    m_themesController.TwoSurfaceChangeTheme(m_prevFloorThemeIndex, m_prevFloorSurfaceType);
                    m_activeFloorThemeIndex = m_prevFloorThemeIndex;
                }
                
                SetTwoSurfaceIconAndFileName(m_prevFloorSurfaceType, m_activeFloorThemeIndex);
                UpdateThemeUI(m_prevFloorThemeIndex, m_floorThemeButtons);
                m_activeFloorSurfaceType = m_prevFloorSurfaceType;
                m_activeFloorFilePath = m_prevFloorFilePath;
                FloorButtonInteractableJudge();
                
                m_floorSelectMenu.DeActivate();
            }
            
            themeUIController.SetCustomThemeIcon(m_floorThemeButtons, m_wallThemeButtons, m_activeFloorThemeIndex,
            m_activeWallThemeIndex);
            
            GetComponent<Menu>().Activate(false);
        }

        /// <summary>
        /// Snapshots active into prev before opening the wall select panel, so its cancel returns
        /// to what was shown on entry.
        /// </summary>
        private void ClickedWallSelectButton()
        {
            m_prevWallSurfaceType = m_activeWallSurfaceType;
            m_prevWallFilePath = m_activeWallFilePath;
            m_prevWallThemeIndex = m_activeWallThemeIndex;
            
            GetComponent<Menu>().DeActivate();
            m_wallSelectMenu.Activate(false);
        }

        /// <summary>
        /// Snapshots the floor state into prev before opening the floor select panel.
        /// </summary>
        private void ClickedFloorSelectButton()
        {
            m_prevFloorSurfaceType = m_activeFloorSurfaceType;
            m_prevFloorFilePath = m_activeFloorFilePath;
            m_prevFloorThemeIndex = m_activeFloorThemeIndex;
            
            GetComponent<Menu>().DeActivate();
            m_floorSelectMenu.Activate(false);
        }

        /// <summary>
        /// Moves only the ticks; it does not change active fields or apply any theme.
        /// </summary>
        public void SetActiveTheme(int _floorIndex, int wallIndex)
        {
            UpdateThemeUI(_floorIndex, m_floorThemeButtons);
            UpdateThemeUI(wallIndex, m_wallThemeButtons);
        }

        /// <summary>
        /// Reads the sprite from the button's child named "Icon". It returns null only for a value
        /// outside the four enum members. activeIndex must be in range for the chosen list.
        /// </summary>
        public Sprite GetTwoSurfaceIcon(TWOSURFACE type, int activeIndex)
        {
            if (type == TWOSURFACE.Floor || type == TWOSURFACE.UserPngFloor)
            {
                return m_floorThemeButtons[activeIndex].transform.Find("Icon").GetComponent<Image>().sprite;
            }
            else if (type == TWOSURFACE.Wall || type == TWOSURFACE.UserPngWall)
            {
                return m_wallThemeButtons[activeIndex].transform.Find("Icon").GetComponent<Image>().sprite;
            }

            return null;
        }
    }
}
