/*
 * Keeps per-model lighting and background themes for the viewer. It spawns one hidden instance of
 * every theme prefab, records each theme's lights, and switches which instance is visible when a
 * model loads or the user picks a theme. Settings exist as two copies: a last-saved state read
 * from and written to JSON under Application.persistentDataPath, and a current state cloned from
 * it that UI edits change. ApplyTheme and the Save methods copy current into saved and write the
 * files, while the SetLastSaved methods copy saved back. Awake loads or migrates the JSON and
 * hands the theme list to the UI controllers; Start then spawns the prefabs whose light snapshots
 * the default settings are built from. Two-surface themes also carry floor and wall options,
 * built-in prefabs followed by user PNG images, selected by index per custom theme.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SRDPlayer.Theme
{
    /// <summary>
    /// Theme indices used throughout are positions in m_themes.themes. After Initialize, that array
    /// lists the built-in themes first and the custom themes last. m_themeObjects, m_themeLights
    /// and m_initialLightData are filled in that same order, so index k in each of them refers to
    /// theme k.
    /// </summary>
    public class ThemeController : Singleton<ThemeController>
    {
        /// <summary>
        /// Instantiate replaces the serialized reference with a clone, so the array concatenation
        /// in Initialize changes only this copy. Initialize must come first because LoadUserTheme
        /// reads the file paths it sets. ThemeInitialize then passes the combined theme list to the
        /// UI controllers.
        /// </summary>
        private void Awake()
        {
            m_themes = Instantiate(m_themes);
            Initialize();
            LoadUserTheme();
            ThemeInitialize();

        }

        private void Initialize()
        {
            // The older userTheme.json is read only when the HDRP file is absent, and
            // LoadUserTheme then migrates its contents into the HDRP file.
            m_userThemeFilePathOld = Application.persistentDataPath + "/userTheme.json";
            m_userThemeFilePath = Application.persistentDataPath + "/userTheme_HDRP.json";
            m_twoSurfaceFilePath = Application.persistentDataPath + "/twoSurface.json";

            // Custom themes are appended after the built-in ones. Example: 3 built-in and 2 custom
            // themes give 5 themes, with the custom ones at indices 3 and 4; that built-in count
            // of 3 is the offset GetCurrentModelCustomIndex and RemoveCustomThemePngJson subtract.
            m_themes.themes = m_themes.themes.Concat(m_themes.customThemes).ToArray();
        }

        private void ThemeInitialize()
        {

            // These counts are captured before any user PNG entries are added to floors and walls,
            // so they mark where the built-in surface options end. An index at or above a count
            // refers to a user PNG, whose saved path sits at that index minus the count.
            Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount = Singleton<TwoSurfaceThemes>.Instance.floors.Count;
            Singleton<TwoSurfaceThemes>.Instance.initialWallsCount = Singleton<TwoSurfaceThemes>.Instance.walls.Count;

            m_themeUI2SurfaceController.Initialize(this, m_localization, m_themes);
            m_themeUIController.Initialize(this, m_localization, m_themes);
        }


        /// <summary>
        /// Runs only while migrating the old file. It walks backwards so that RemoveAt never shifts
        /// an unvisited entry into the slot just checked. Only prefab entries whose names match one
        /// of the three listed names are dropped.
        /// </summary>
        private void DeleteOldPrefabModelData()
        {
            for (int i = m_lastSavedUserTheme.models.Count - 1; i > -1; i--)
            {
                Model model = m_lastSavedUserTheme.models[i];
                if (model.isPrefab)
                {
                    if (model.name == "No.2_prefab(Clone)" ||
                        model.name == "No.3_prefab(Clone)" ||
                        model.name == "No.4_prefab(Clone)")
                    {
                        m_lastSavedUserTheme.models.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Also runs only during migration. It renames two prefab entries in place so that their
        /// saved themes are found under the new names, which ModelLoaded compares against the
        /// loaded object's name.
        /// </summary>
        private void RenameOldPrefabModelData()
        {
            for (int i = m_lastSavedUserTheme.models.Count - 1; i > -1; i--)
            {
                Model model = m_lastSavedUserTheme.models[i];
                if (model.isPrefab)
                {
                    if (model.name == "No.1_prefab(Clone)")
                    {
                        model.name = "Couch(Clone)";
                    }
                    else if (model.name == "No.5_prefab(Clone)")
                    {
                        model.name = "Chair(Clone)";
                    }
                }
            }
        }
        private void LoadUserTheme()
        {
            if (File.Exists(m_userThemeFilePath))
            {
                // Parsing the same text twice yields two independent objects, so edits to the
                // current copy never reach the saved copy. If neither file exists, both stay null
                // and ModelLoaded creates an empty UserTheme later.
                m_lastSavedUserTheme = JsonUtility.FromJson<UserTheme>(File.ReadAllText(m_userThemeFilePath));
                m_currentUserTheme = JsonUtility.FromJson<UserTheme>(File.ReadAllText(m_userThemeFilePath));
            }
            else if (File.Exists(m_userThemeFilePathOld))
            {
                // Only isPrefab, activeThemeIndex and name carry over from each old model. In this
                // branch the current theme is the same object as the saved one, not a clone.
                m_lastSavedUserTheme = new UserTheme();
                UserTheme_old userTheme_old = JsonUtility.FromJson<UserTheme_old>(File.ReadAllText(m_userThemeFilePathOld));
                foreach (Model_old model_old in userTheme_old.models)
                {
                    m_lastSavedUserTheme.models.Add(ExtractDataFromUserThemeOld(model_old));
                }
                DeleteOldPrefabModelData();
                RenameOldPrefabModelData();

                m_currentUserTheme = m_lastSavedUserTheme;
                // Writing the new file means later starts take the first branch and never migrate
                // again; the old file is left in place.
                File.WriteAllText(m_userThemeFilePath, JsonUtility.ToJson(m_lastSavedUserTheme, true));
            }

            if (File.Exists(m_twoSurfaceFilePath))
            {
                m_lastSavedUserBackgroundTheme = JsonUtility.FromJson<TwoSurfaceTheme>(File.ReadAllText(m_twoSurfaceFilePath));
                m_currentUserBackgroundTheme = JsonUtility.FromJson<TwoSurfaceTheme>(File.ReadAllText(m_twoSurfaceFilePath));
            }
            // Reached when twoSurface.json is missing or parsed to null. It builds one Background
            // per custom theme with floor and wall index 0 and no PNG, plus empty PNG path lists.
            if (m_lastSavedUserBackgroundTheme == null)
            {
                m_lastSavedUserBackgroundTheme = new TwoSurfaceTheme();
                for (int i = 0; i < m_themes.customThemes.Length; i++)
                {
                    m_lastSavedUserBackgroundTheme.backgrounds.Add(CreateDefaultTwoSurface(m_themes.customThemes[i].name));
                }
                m_lastSavedUserBackgroundTheme.twoSurfacePngSetting = CreateDefaultTwoSurfacePath();
            }
            // The current background state is a clone of the saved one, so UI edits stay separate
            // until SaveTwoSurface or ApplyTheme copies them back.
            m_currentUserBackgroundTheme = m_lastSavedUserBackgroundTheme.Clone();
        }

        /// <summary>
        /// GetBackgroundSetting and GetBackgroundPngSetting find backgrounds by this custom theme
        /// name. Index 0 selects the first built-in floor and wall option.
        /// </summary>
        private Background CreateDefaultTwoSurface(string _themeName)
        {
            return new Background
            {
                name = _themeName,
                backgroundSetting = { floorIndex = 0, wallIndex = 0, },
                pngSetting = { floorPngPath = null, wallPngPath = null },
            };
        }

        private TwoSurfacePngSetting CreateDefaultTwoSurfacePath()
        {
            return new TwoSurfacePngSetting
            {
                floorPngPaths = new List<string>(),
                wallPngPaths = new List<string>(),
            };
        }
        private Model ExtractDataFromUserThemeOld(Model_old model_old)
        {
            return new Model
            {
                isPrefab = model_old.isPrefab,
                activeThemeIndex = model_old.activeThemeIndex,
                name = model_old.name,

            };
        }

        /// <summary>
        /// Converts old light data into a ThemeSetting with one LightSetting per entry, in list
        /// order. Fields the old format lacks, such as flag and angle, are not set by
        /// GetLightSetting and keep LightSetting's defaults.
        /// </summary>
        private ThemeSetting GetThemeSetting(string _themeName, List<LightData_Old> _lightData)
        {
            ThemeSetting themeSetting = new ThemeSetting { name = _themeName };
            foreach (var lightData in _lightData)
            {
                themeSetting.lightSettings.Add((GetLightSetting(lightData)));
            }
            return themeSetting;
        }
        private LightSetting GetLightSetting(LightData_Old _lightData)
        {
            return new LightSetting()
            {
                name = _lightData.lightName,
                temperature = _lightData.temperatureValueLight,
                strength = _lightData.intensity,
                color = _lightData.color,
            };
        }


        /// <summary>
        /// Runs after every Awake, so the theme list is already combined and the saved JSON already
        /// loaded when the prefabs spawn.
        /// </summary>
        private void Start()
        {
            SpawnThemePrefabs();
        }
        /// <summary>
        /// Destroying previous instances lets a repeat call start from a clean state. On the first
        /// call m_themeObjects is still the empty array it was initialized with, so nothing is
        /// destroyed.
        /// </summary>
        private void SpawnThemePrefabs()
        {

            foreach (var themeObject in m_themeObjects)
            {
                Destroy(themeObject);
            }

            m_initialLightData.Clear();
            m_themeLights.Clear();
            m_themeObjects = new GameObject[m_themes.themes.Length];

            // The serialized field holds the panel prefab up to this line and the spawned instance
            // afterwards; GetImhObject returns that instance.
            m_imhPanel = Instantiate(m_imhPanel, m_themeParent);
            m_imhPanel.GetComponent<SRDWallMountModeCheck>().SRDInspectoradd();

            int i = 0;

            floorParent = new List<GameObject>();
            wallParent = new List<GameObject>();

            foreach (var theme in m_themes.themes)
            {
                m_themeObjects[i] = Instantiate(theme.prefab, m_themeParent);
                // Only two-surface themes add Floor and Wall children. floorParent and wallParent
                // therefore hold one entry per two-surface theme, in theme order, and so do
                // m_floorObjects and m_wallObjects, which are built from them.
                if (theme.twoSurface)
                {
                    floorParent.Add(m_themeObjects[i].transform.Find("Floor").gameObject);
                    wallParent.Add(m_themeObjects[i].transform.Find("Wall").gameObject);
                }
                List<Light> lightsFromThemeObject = GetLightsFromThemeObject(m_themeObjects[i]);
                m_themeLights.Add(lightsFromThemeObject);
                List<LightData> datum = new List<LightData>();
                foreach (Light light in lightsFromThemeObject)
                {
                    // These recorded values are the baseline for default settings and for
                    // ResetLight. Strength is taken from the HDRP HDAdditionalLightData intensity,
                    // not from Light.intensity.
                    datum.Add(new LightData(light.name, light.enabled, light.colorTemperature, light.GetComponent<HDAdditionalLightData>().intensity, light.color, light.spotAngle));
                }
                m_initialLightData.Add(datum);
                // Every theme instance starts hidden; ChangeTheme activates one.
                m_themeObjects[i].SetActive(false);
                i++;
            }


            Singleton<LightDataManager>.Instance.SetThemeObjectList(m_themeObjects);

            m_floorObjects = new List<List<GameObject>>();
            m_wallObjects = new List<List<GameObject>>();
            for (int j = 0; j < floorParent.Count; j++)
            {
                List<GameObject> floorObject = new List<GameObject>();
                // Only the first initialFloorsCount entries have prefabs. User PNG floors added
                // later all share the single m_floorUserPng instance appended below, and
                // ChangeTheme loads its texture from the saved path. Each list therefore holds
                // initialFloorsCount + 1 objects: with 4 built-in floors, indices 0 to 3 are
                // prefabs and 4 is the user PNG object.
                for (int k = 0; k < Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount; k++)
                {
                    floorObject.Add(Instantiate(Singleton<TwoSurfaceThemes>.Instance.floors[k].prefab, floorParent[j].transform));
                    floorObject[k].SetActive(false);
                    // Each match overwrites prevTwoSurfaceTexture, so later themes and the wall
                    // loop below replace earlier values.
                    if (floorObject[k].name.Contains("UserPNG"))
                    {
                        Singleton<PNGFileBrowser>.Instance.prevTwoSurfaceTexture = floorObject[k].GetComponent<MeshRenderer>().material.GetTexture("_BackGround");
                    }
                }
                floorObject.Add(Instantiate(m_floorUserPng, floorParent[j].transform));
                m_floorObjects.Add(floorObject);
            }

            for (int j = 0; j < wallParent.Count; j++)
            {
                List<GameObject> wallObject = new List<GameObject>();
                // Same layout as the floors: initialWallsCount prefab instances followed by one
                // m_wallUserPng instance.
                for (int k = 0; k < Singleton<TwoSurfaceThemes>.Instance.initialWallsCount; k++)
                {
                    wallObject.Add(Instantiate(Singleton<TwoSurfaceThemes>.Instance.walls[k].prefab, wallParent[j].transform));
                    wallObject[k].SetActive(false);
                    if (wallObject[k].name.Contains("UserPNG"))
                    {
                        Singleton<PNGFileBrowser>.Instance.prevTwoSurfaceTexture = wallObject[k].GetComponent<MeshRenderer>().material.GetTexture("_BackGround");
                    }
                }
                wallObject.Add(Instantiate(m_wallUserPng, wallParent[j].transform));
                m_wallObjects.Add(wallObject);
            }

        }

        /// <summary>
        /// Returns the lights whose settings a theme can edit. The name is lowercased before the
        /// test, so lights named with Fixed or FIXED are excluded too, and removal runs backwards
        /// so indices stay valid. The returned order is the order ChangeTheme and
        /// SetLastSavedLightSettings use to pair lights with LightSetting entries by position.
        /// </summary>
        private List<Light> GetLightsFromThemeObject(GameObject _object)
        {
            // 指定オブジェクト下の Light コンポーネントを全て取得する
            List<Light> lights = new List<Light>();

            _object.GetComponentsInChildren<Light>(lights);

            // Fixed という名前がついているオブジェクトがあれば除外する
            for (int i = lights.Count - 1; i >= 0; i--)
            {
                if (lights[i].name.ToLower().Contains("fixed"))
                {
                    lights.RemoveAt(i);
                }
            }
            return lights;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps the static LayoutDataHandler
        /// events from calling a disabled or destroyed controller.
        /// </summary>
        private void OnEnable()
        {
            LayoutDataHandler.OnModelLoadEvent += ModelLoaded;
            LayoutDataHandler.OnExternalModelCreatedEvent += ExternalModelLoaded;
        }

        private void OnDisable()
        {
            LayoutDataHandler.OnModelLoadEvent -= ModelLoaded;
            LayoutDataHandler.OnExternalModelCreatedEvent -= ExternalModelLoaded;
        }

        private void ModelLoaded(LayoutDataTuple _tuple)
        {
            // Reacts only when exactly one model is present in the viewer; with more models
            // loaded, the theme is left as it is.
            if (Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count == 1)
            {
                if (m_lastSavedUserTheme == null)
                {
                    m_lastSavedUserTheme = new UserTheme();
                }

                // Picks the key under which settings are stored. It is the diorama name in diorama
                // mode or during demo playback of a diorama; otherwise it is the file path for
                // external models or the object name for prefabs.
                if (Singleton<MenuController>.Instance.check_DioramaMode() || (Singleton<DemoPlay>.Instance.m_DemoPlayStatus && Singleton<DemoPlay>.Instance.currentDataTuple.isDiorama == true)) m_modelName = Singleton<MenuController>.Instance.now_DioramaName;
                else m_modelName = GetCurrentModelName(_tuple);


                // m_lastSavedModelTheme is an element of m_lastSavedUserTheme.models, not a copy,
                // so changes made to it are what SaveUserTheme writes.
                m_lastSavedModelTheme = m_lastSavedUserTheme.models.Find(x => x.name == m_modelName);

                if (m_lastSavedModelTheme == null)
                {
                    m_lastSavedModelTheme = CreateDefaultModelTheme(_tuple, m_modelName, _tuple.isPrefab);
                    m_lastSavedUserTheme.models.Add(m_lastSavedModelTheme);
                }
                else
                {
                    // A stored entry may have been saved before themes or lights in the scene
                    // changed, so it is reconciled with the current theme list and light snapshots
                    // before use.
                    AddMissingThemesAndLights(m_lastSavedModelTheme);
                }

                // The current model theme is looked up inside this fresh clone, so UI edits change
                // only the current copy until ApplyTheme or SaveLightSettings commits them.
                // ChangeTheme reads m_currentModelTheme, so these assignments must come before the
                // call below.
                m_currentUserTheme = m_lastSavedUserTheme.Clone();
                m_currentModelTheme = m_currentUserTheme.models.Find(x => x.name == m_modelName);

                m_currentUserBackgroundTheme = m_lastSavedUserBackgroundTheme.Clone();

                // Passing the model's own active index as the previous index makes
                // ModelTransformationHandler see the same theme on both sides.
                SetThemeForLoadedModel(m_lastSavedModelTheme, m_lastSavedModelTheme.activeThemeIndex);


                // 変更したライト設定を反映させる
                UpdateLightsForFading();
            }
        }
        /// <summary>
        /// Copies the loaded model's last saved theme under the current diorama name, but only if
        /// no entry with that name exists yet. It needs ModelLoaded to have set
        /// m_lastSavedModelTheme first. The copy is written to disk at once, and the current state
        /// is re-cloned from the saved one, which discards any unapplied edits.
        /// </summary>
        public void CreateDioramaTheme()
        {
            if (m_lastSavedUserTheme.models.Find(x => x.name == Singleton<MenuController>.Instance.now_DioramaName) == null)
            {

                Model lastModelTheme = m_lastSavedModelTheme.Clone();
                lastModelTheme.name = Singleton<MenuController>.Instance.now_DioramaName;
                m_modelName = Singleton<MenuController>.Instance.now_DioramaName;

                m_lastSavedUserTheme.models.Add(lastModelTheme);
                SaveUserTheme();

                m_currentUserTheme = m_lastSavedUserTheme.Clone();
                m_currentModelTheme = m_currentUserTheme.models.Find(x => x.name == m_modelName);
            }
        }


        /// <summary>
        /// External models are keyed by their file path, prefabs by their GameObject name. These
        /// are the names GetTheme looks up and the path ModelRemoved matches against.
        /// </summary>
        private string GetCurrentModelName(LayoutDataTuple _tuple)
        {
            if (!_tuple.isPrefab)
            {
                return _tuple.externalHandler.ModelReference.FilePath;
            }
            return _tuple.gameObject.name;
        }

        /// <summary>
        /// Builds one ThemeSetting per theme from the light snapshots, so it requires
        /// SpawnThemePrefabs to have run already. m_initialLightData[i] must line up with
        /// m_themes.themes[i].
        /// </summary>
        private Model CreateDefaultModelTheme(LayoutDataTuple _tuple, string _modelName, bool _isPrefab)
        {
            Model modelTheme = new Model
            {
                isPrefab = _isPrefab,
                name = _modelName,
                activeThemeIndex = _isPrefab ? GetDefaultThemeForPrefab(_tuple) : 0,
            };
            List<ThemeSetting> themeSettings = new List<ThemeSetting>();
            for (int i = 0; i < m_themes.themes.Length; i++)
            {
                Theme theme = m_themes.themes[i];
                List<LightData> lightData = m_initialLightData[i];
                themeSettings.Add(CreateDefaultThemeSetting(theme, lightData));
            }
            modelTheme.themes = themeSettings;
            return modelTheme;
        }
        /// <summary>
        /// A prefab may have a configured starting theme, matched by model name. Array.Find yields
        /// null when none matches, and the method then falls back to theme 0.
        /// </summary>
        private int GetDefaultThemeForPrefab(LayoutDataTuple _tuple)
        {
            DefaultTheme defaultTheme = System.Array.Find(m_themes.defaultThemes, x => x.modelName == _tuple.prefabData.ModelName);
            if (defaultTheme == null)
            {
                return 0;
            }
            return (int)defaultTheme.themeIndex;
        }

        /// <summary>
        /// Each volume profile of the theme gets one SkyBoxAndExposureSetting, in profile order,
        /// and volumeProfileIndex starts at the first profile.
        /// </summary>
        private ThemeSetting CreateDefaultThemeSetting(Theme _theme, List<LightData> _lights)
        {
            ThemeSetting themeSetting = new ThemeSetting { name = _theme.name };
            for (int i = 0; i < _lights.Count; i++)
            {
                themeSetting.lightSettings.Add(CreateDefaultLightSetting(_lights[i]));
            }
            themeSetting.volumeProfileIndex = 0;
            for (int i = 0; i < _theme.volumeProfile.Count; i++)
            {
                themeSetting.skyBoxAndExposureSettings.Add(CreateSkyBoxAndExposureSetting(_theme.volumeProfile[i]));
            }
            return themeSetting;
        }

        private LightSetting CreateDefaultLightSetting(LightData _light)
        {
            return new LightSetting
            {
                name = _light.name,
                flag = _light.flag,
                temperature = _light.temperature,
                strength = _light.intensity,
                color = _light.color,
                angle = _light.angle,
            };
        }

        /// <summary>
        /// A profile with an HDRP Exposure override starts in fixed exposure mode, using that
        /// override's fixedExposure value, with static lighting. A profile without one gets a
        /// default-constructed setting.
        /// </summary>
        private SkyBoxAndExposureSetting CreateSkyBoxAndExposureSetting(VolumeProfile _volumeProfile)
        {
            SkyBoxAndExposureSetting skyBoxAndExposureSetting = new SkyBoxAndExposureSetting();
            if (_volumeProfile.TryGet<Exposure>(out var exposure))
            {
                skyBoxAndExposureSetting.selectedExposureMode = (int)SkyBoxAndExposureDataManager.SettingMode.Fixed;
                skyBoxAndExposureSetting.exposureValue = exposure.fixedExposure.value;
                skyBoxAndExposureSetting.selectedSkyboxMode = (int)SkyBoxAndExposureDataManager.EnvironmentMode.StaticLighting;
            }
            return skyBoxAndExposureSetting;
        }

        /// <summary>
        /// Brings a stored model entry in line with the scene, matching by name. The first pass
        /// drops theme settings whose theme no longer exists, iterating backwards so removal is
        /// safe. The second pass appends a default setting for each missing theme. Inside existing
        /// themes it removes lights absent from the snapshot and appends defaults for new lights.
        /// Example: saved lights A, B, C with scene lights A, C, D end as A, C, D.
        /// </summary>
        private void AddMissingThemesAndLights(Model _modelTheme)
        {
            for (int i = _modelTheme.themes.Count - 1; i >= 0; i--)
            {
                bool contain = false;
                for (int j = 0; j < m_themes.themes.Length; j++)
                {
                    if (_modelTheme.themes[i].name == m_themes.themes[j].name)
                    {
                        contain = true;
                        break;
                    }
                }
                if (!contain)
                {
                    _modelTheme.themes.RemoveAt(i);
                }
            }

            for (int i = 0; i < m_themes.themes.Length; i++)
            {
                List<LightData> initialLightData = m_initialLightData[i];
                ThemeSetting themeSetting = _modelTheme.themes.Find(x => x.name == m_themes.themes[i].name);
                if (themeSetting == null)
                {
                    _modelTheme.themes.Add(CreateDefaultThemeSetting(m_themes.themes[i], initialLightData));
                    continue;
                }
                List<LightSetting> currentLightSetting = themeSetting.lightSettings;
                for (int j = currentLightSetting.Count - 1; j >= 0; j--)
                {
                    string name = currentLightSetting[j].name;
                    if (initialLightData.Find(x => x.name == name) == null)
                    {
                        currentLightSetting.RemoveAt(j);
                    }
                }
                for (int j = 0; j < initialLightData.Count; j++)
                {
                    string name = initialLightData[j].name;
                    if (currentLightSetting.Find(x => x.name == name) == null)
                    {
                        currentLightSetting.Add(CreateDefaultLightSetting(initialLightData[j]));
                    }
                }
            }
        }

        /// <summary>
        /// Switches the scene to the model's active theme, then updates the theme UI and the skybox
        /// and exposure manager to match. _prevThemeIndex only tells ChangeTheme which theme was
        /// shown before.
        /// </summary>
        private void SetThemeForLoadedModel(Model _model, int _prevThemeIndex)
        {
            ChangeTheme(_model.activeThemeIndex, _prevThemeIndex);
            m_themeUIController.SetActiveTheme(_model.activeThemeIndex);
            Singleton<SkyBoxAndExposureDataManager>.Instance.Set(GetSkyboxAndExposureSettings(_model.activeThemeIndex), GetThemeSetting(_model.activeThemeIndex), GetThemes(_model.activeThemeIndex));
        }

        private void ExternalModelLoaded(LayoutDataTuple a, ModelGridSceneHandler _)
        {
            StartCoroutine(IFadeInSingleView());
        }

        /// <summary>
        /// Waits one second before the fast fade-in, and fades only when a thumbnail selection has
        /// set the static flag. The flag is cleared either way, so later loads fade only if it is
        /// set again.
        /// </summary>
        private IEnumerator IFadeInSingleView()
        {
            yield return new WaitForSeconds(1);
            if (MenuController.selectThumbnail) Singleton<LightFadingController>.Instance.FastFadeInSingleView();
            MenuController.selectThumbnail = false;
        }

        /// <summary>
        /// Applies a theme index to the current model. It shows only that theme's instance, sets
        /// the ambient sky color, and pushes each LightSetting onto the matching light by position.
        /// It then restores two-surface and IMH panel state and finally notifies
        /// ModelTransformationHandler and OnThemeChange. Only m_currentModelTheme is edited, so
        /// nothing is saved here.
        /// </summary>
        public void ChangeTheme(int _themeIndex, int _prevThemeIndex)
        {
            Theme prevTheme = m_themes.themes[_prevThemeIndex];
            m_currentModelTheme.activeThemeIndex = _themeIndex;
            for (int i = 0; i < m_themeObjects.Length; i++)
            {
                m_themeObjects[i].SetActive(i == _themeIndex);
            }
            RenderSettings.ambientSkyColor = m_themes.themes[_themeIndex].ambientColor;
            ThemeSetting themeSetting = m_currentModelTheme.themes[_themeIndex];
            List<Light> lights = m_themeLights[_themeIndex];
            // Setting j is paired with light j, so the number of light settings must not exceed
            // the number of lights found in the theme instance.
            for (int j = 0; j < themeSetting.lightSettings.Count; j++)
            {
                SetLightPropertiesFromLightSetting(themeSetting.lightSettings[j], lights[j]);
            }

            if (m_themes.themes[_themeIndex].twoSurface)
            {

                // Gives this custom theme's position among the two-surface object lists; see
                // GetCurrentModelCustomIndex.
                int currentModelCustomIndex = GetCurrentModelCustomIndex();

                foreach (var floorObject in m_floorObjects[currentModelCustomIndex])
                {
                    Debug.Log(floorObject.name);
                }

                for (int j = 0; j < m_floorObjects[currentModelCustomIndex].Count; j++)
                {
                    // An index at or above initialFloorsCount means a user PNG. Example: with 4
                    // built-in floors, floorIndex 4 gives 4 < 5, so the object whose name contains
                    // UserPNG gets the texture loaded from floorPngPath. floorIndex 2 gives 4 < 3,
                    // which is false, so only object 2 is left active.
                    if (Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount < this.GetBackgroundSetting(themeSetting.name).floorIndex + 1 && m_floorObjects[currentModelCustomIndex][j].name.Contains("UserPNG"))
                    {
                        Texture2D texture2D = PNGFileBrowser.LoadTexture(this.GetBackgroundPngSetting(themeSetting.name).floorPngPath);
                        m_floorObjects[currentModelCustomIndex][j].GetComponent<MeshRenderer>().material.SetTexture("_BackGround", texture2D);
                        m_floorObjects[currentModelCustomIndex][j].SetActive(true);
                        m_themeUI2SurfaceController.m_initialFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor;
                        m_themeUI2SurfaceController.m_activeFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor;
                        m_themeUI2SurfaceController.m_prevFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor;
                        m_themeUI2SurfaceController.m_floorIcon.sprite = PNGFileBrowser.ConvertTexture2D(texture2D);
                    }
                    else
                    {
                        m_themeUI2SurfaceController.m_initialFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Floor;
                        m_themeUI2SurfaceController.m_activeFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Floor;
                        m_themeUI2SurfaceController.m_prevFloorSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Floor;
                        m_floorObjects[currentModelCustomIndex][j].SetActive(j == this.GetBackgroundSetting(themeSetting.name).floorIndex);
                    }
                }
                this.m_themeUI2SurfaceController.SetTwoSurfaceIconAndFileName(this.m_themeUI2SurfaceController.m_prevFloorSurfaceType, this.GetBackgroundSetting(themeSetting.name).floorIndex);

                for (int j = 0; j < m_wallObjects[currentModelCustomIndex].Count; j++)
                {
                    if (Singleton<TwoSurfaceThemes>.Instance.initialWallsCount < this.GetBackgroundSetting(themeSetting.name).wallIndex + 1 && m_wallObjects[currentModelCustomIndex][j].name.Contains("UserPNG"))
                    {
                        Texture2D texture2D = PNGFileBrowser.LoadTexture(this.GetBackgroundPngSetting(themeSetting.name).wallPngPath);
                        m_wallObjects[currentModelCustomIndex][j].GetComponent<MeshRenderer>().material.SetTexture("_BackGround", texture2D);
                        m_wallObjects[currentModelCustomIndex][j].SetActive(true);
                        m_themeUI2SurfaceController.m_initialWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngWall;
                        m_themeUI2SurfaceController.m_activeWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngWall;
                        m_themeUI2SurfaceController.m_prevWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.UserPngWall;
                        m_themeUI2SurfaceController.m_wallIcon.sprite = PNGFileBrowser.ConvertTexture2D(texture2D);
                    }
                    else
                    {
                        m_themeUI2SurfaceController.m_initialWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Wall;
                        m_themeUI2SurfaceController.m_activeWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Wall;
                        m_themeUI2SurfaceController.m_prevWallSurfaceType = ThemeUI2SurfaceController.TWOSURFACE.Wall;
                        m_wallObjects[currentModelCustomIndex][j].SetActive(j == this.GetBackgroundSetting(themeSetting.name).wallIndex);
                    }
                }
                this.m_themeUI2SurfaceController.SetTwoSurfaceIconAndFileName(this.m_themeUI2SurfaceController.m_prevWallSurfaceType, this.GetBackgroundSetting(themeSetting.name).wallIndex);


                // The active, initial and previous copies of the paths and indices all receive the
                // same saved values, so all three start out equal for the theme just shown.
                m_themeUI2SurfaceController.m_activeWallFilePath = this.GetBackgroundPngSetting(themeSetting.name).wallPngPath;
                m_themeUI2SurfaceController.m_activeFloorFilePath = this.GetBackgroundPngSetting(themeSetting.name).floorPngPath;
                m_themeUI2SurfaceController.m_activeWallThemeIndex = this.GetBackgroundSetting(themeSetting.name).wallIndex;
                m_themeUI2SurfaceController.m_activeFloorThemeIndex = this.GetBackgroundSetting(themeSetting.name).floorIndex;

                m_themeUI2SurfaceController.m_initialWallFilePath = this.GetBackgroundPngSetting(themeSetting.name).wallPngPath;
                m_themeUI2SurfaceController.m_initialFloorFilePath = this.GetBackgroundPngSetting(themeSetting.name).floorPngPath;
                m_themeUI2SurfaceController.m_initialWallThemeIndex = this.GetBackgroundSetting(themeSetting.name).wallIndex;
                m_themeUI2SurfaceController.m_initialFloorThemeIndex = this.GetBackgroundSetting(themeSetting.name).floorIndex;

                this.m_themeUI2SurfaceController.m_prevWallFilePath = this.GetBackgroundPngSetting(themeSetting.name).wallPngPath;
                this.m_themeUI2SurfaceController.m_prevFloorFilePath = this.GetBackgroundPngSetting(themeSetting.name).floorPngPath;
                this.m_themeUI2SurfaceController.m_prevWallThemeIndex = this.GetBackgroundSetting(themeSetting.name).wallIndex;
                this.m_themeUI2SurfaceController.m_prevFloorThemeIndex = this.GetBackgroundSetting(themeSetting.name).floorIndex;
                this.m_themeUI2SurfaceController.SetActiveTheme(this.GetBackgroundSetting(themeSetting.name).floorIndex, this.GetBackgroundSetting(themeSetting.name).wallIndex);
            }
            // These two calls run for every theme, two-surface or not.
            m_themeUI2SurfaceController.WallButtonInteractableJudge();
            m_themeUI2SurfaceController.FloorButtonInteractableJudge();

            // IMH PNG
            string savedImhPngPath = m_currentModelTheme.themes[_themeIndex].imhPngSetting.imhPngPath;
            // A null saved path means there is no user image: the default texture is used and the
            // previous path is cleared. Otherwise the image is reloaded from disk on every theme
            // change.
            Texture2D imhPng = Singleton<PNGFileBrowser>.Instance.defaultTexture;
            if (savedImhPngPath != null)
            {
                imhPng = PNGFileBrowser.LoadTexture(savedImhPngPath);
                Singleton<PNGFileBrowser>.Instance.prevImhTexturePath = savedImhPngPath;
            }
            else
            {
                Singleton<PNGFileBrowser>.Instance.prevImhTexturePath = null;
            }
            Singleton<PNGFileBrowser>.Instance.prevImhTexture = imhPng;
            Singleton<PNGFileBrowser>.Instance.prevImhPanelEnable = m_currentModelTheme.themes[_themeIndex].imhPngSetting.imhPanelEnable;

            // Reads the first loaded model, so ChangeTheme requires at least one entry in
            // ModelGameObjectList.
            Singleton<PNGFileBrowser>.Instance.prePosition = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].transform.position;

            Singleton<PNGFileBrowser>.Instance.ApplyImhPNG(savedImhPngPath);
            m_themeUIController.SetImhToggleState(m_currentModelTheme.themes[_themeIndex].imhPngSetting);


            Singleton<ModelTransformationHandler>.Instance.ThemeChanged(prevTheme, m_themes.themes[_themeIndex]);


            // The event is static, so listeners can subscribe without holding a reference to this
            // instance.
            OnThemeChange?.Invoke(m_themes.themes[_themeIndex]);
        }

        /// <summary>
        /// Only toggles which floor or wall object is visible for the active custom theme; it
        /// writes no background setting. Floor and Wall show the object at _themeIndex. The UserPng
        /// types ignore _themeIndex and show every object whose name contains UserPNG. Any other
        /// surface type changes nothing.
        /// </summary>
        public void TwoSurfaceChangeTheme(int _themeIndex, ThemeUI2SurfaceController.TWOSURFACE surfaceType)
        {
            _ = m_themes.themes[m_currentModelTheme.activeThemeIndex].name;

            if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Floor)
            {

                int currentModelCustomIndex = GetCurrentModelCustomIndex();

                for (int j = 0; j < this.m_floorObjects[currentModelCustomIndex].Count; j++)
                {
                    if (j == _themeIndex)
                    {
                        this.m_floorObjects[currentModelCustomIndex][j].SetActive(true);
                    }
                    else
                    {
                        this.m_floorObjects[currentModelCustomIndex][j].SetActive(false);
                    }
                }
            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Wall)
            {
                int currentModelCustomIndex = GetCurrentModelCustomIndex();

                for (int j = 0; j < this.m_wallObjects[currentModelCustomIndex].Count; j++)
                {
                    if (j == _themeIndex)
                    {
                        this.m_wallObjects[currentModelCustomIndex][j].SetActive(true);
                    }
                    else
                    {
                        this.m_wallObjects[currentModelCustomIndex][j].SetActive(false);
                    }
                }
            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
            {

                int currentModelCustomIndex = GetCurrentModelCustomIndex();
                for (int j = 0; j < this.m_floorObjects[currentModelCustomIndex].Count; j++)
                {
                    if (this.m_floorObjects[currentModelCustomIndex][j].name.Contains("UserPNG"))
                    {
                        this.m_floorObjects[currentModelCustomIndex][j].SetActive(true);
                    }
                    else
                    {
                        this.m_floorObjects[currentModelCustomIndex][j].SetActive(false);
                    }
                }
            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
            {

                int currentModelCustomIndex = GetCurrentModelCustomIndex();
                for (int j = 0; j < this.m_wallObjects[currentModelCustomIndex].Count; j++)
                {
                    if (this.m_wallObjects[currentModelCustomIndex][j].name.Contains("UserPNG"))
                    {
                        this.m_wallObjects[currentModelCustomIndex][j].SetActive(true);
                    }
                    else
                    {
                        this.m_wallObjects[currentModelCustomIndex][j].SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// Strength is written to the HDRP HDAdditionalLightData intensity, so every editable light
        /// needs that component.
        /// </summary>
        private void SetLightPropertiesFromLightSetting(LightSetting _lightSetting, Light _light)
        {
            _light.enabled = _lightSetting.flag;
            _light.colorTemperature = _lightSetting.temperature;
            _light.GetComponent<HDAdditionalLightData>().intensity = _lightSetting.strength;
            _light.color = _lightSetting.color;
            _light.spotAngle = _lightSetting.angle;
        }

        /// <summary>
        /// Commits all current edits. The saved copies become clones of the current user and
        /// background themes, and the saved model entry is found again by name in the new clone. It
        /// then refreshes the fading lights and writes both JSON files.
        /// </summary>
        public void ApplyTheme()
        {
            Theme prevTheme = m_themes.themes[m_currentModelTheme.activeThemeIndex];
            m_lastSavedUserTheme = m_currentUserTheme.Clone();
            m_lastSavedModelTheme = m_lastSavedUserTheme.models.Find(x => x.name == m_modelName);
            m_lastSavedUserBackgroundTheme = m_currentUserBackgroundTheme.Clone();
            UpdateLightsForFading();
            SaveUserTheme();

            Singleton<ModelTransformationHandler>.Instance.ThemeChanged(prevTheme, m_themes.themes[m_lastSavedModelTheme.activeThemeIndex]);
        }

        /// <summary>
        /// Commits and writes only the background state; user theme edits stay pending.
        /// </summary>
        public void SaveTwoSurface()
        {
            m_lastSavedUserBackgroundTheme = m_currentUserBackgroundTheme.Clone();
            File.WriteAllText(m_twoSurfaceFilePath, JsonUtility.ToJson(m_lastSavedUserBackgroundTheme, true));
        }


        /// <summary>
        /// The fading controller receives the lights of every theme, not just the active one,
        /// together with the active theme's ambient color.
        /// </summary>
        private void UpdateLightsForFading()
        {
            List<Light> lights = new List<Light>();
            for (int i = 0; i < m_themeLights.Count; i++)
            {
                lights.AddRange(m_themeLights[i]);
            }
            // 複製されたライトデータを使って、LightFadingController に新しいライトを設定する
            m_lightFadingController.SetSingleViewLights(lights, m_themes.themes[m_currentModelTheme.activeThemeIndex].ambientColor);
        }

        /// <summary>
        /// Writes only the saved copies, so callers must first copy current edits into them. The
        /// true argument turns on JsonUtility pretty printing.
        /// </summary>
        private void SaveUserTheme()
        {
            File.WriteAllText(m_userThemeFilePath, JsonUtility.ToJson(m_lastSavedUserTheme, true));
            File.WriteAllText(m_twoSurfaceFilePath, JsonUtility.ToJson(m_lastSavedUserBackgroundTheme, true));
        }


        public Theme GetThemes(int _activeThemeIndex)
        {
            return m_themes.themes[_activeThemeIndex];
        }

        /// <summary>
        /// This getter and the setters and getters below it read and change the current, editable
        /// copy; GetSavedLightSettings and GetTwoSurfaceThemes read the saved one instead.
        /// </summary>
        public ThemeSetting GetThemeSetting(int _themeIndex)
        {
            return m_currentModelTheme.themes[_themeIndex];
        }

        public List<LightSetting> GetLightSettings(int _themeIndex)
        {
            return m_currentModelTheme.themes[_themeIndex].lightSettings;
        }

        public List<SkyBoxAndExposureSetting> GetSkyboxAndExposureSettings(int _themeIndex)
        {
            return m_currentModelTheme.themes[_themeIndex].skyBoxAndExposureSettings;
        }

        public void SetVolumeProfileIndex(int _themeIndex, int _volumeProfileIndex)
        {
            m_currentModelTheme.themes[_themeIndex].volumeProfileIndex = _volumeProfileIndex;
        }

        /// <summary>
        /// Backgrounds are keyed by custom theme name, one per custom theme, as created in
        /// LoadUserTheme.
        /// </summary>
        public BackgroundSetting GetBackgroundSetting(string customThemeName)
        {
            return m_currentUserBackgroundTheme.backgrounds.Find(x => x.name == customThemeName).backgroundSetting;
        }

        public BackgroundPngSetting GetBackgroundPngSetting(string customThemeName)
        {
            return m_currentUserBackgroundTheme.backgrounds.Find(x => x.name == customThemeName).pngSetting;
        }

        public string GetThemeCurrentThemeName()
        {
            return m_currentModelTheme.themes[m_currentModelTheme.activeThemeIndex].name;
        }

        public ImhPngSetting GetImhPngSetting()
        {
            return m_currentModelTheme.themes[m_currentModelTheme.activeThemeIndex].imhPngSetting;
        }

        /// <summary>
        /// Only Floor selects the floor lists; every other surface type, UserPngFloor included,
        /// returns the wall lists.
        /// </summary>
        public List<List<GameObject>> GetTwoSurfaceObjects(ThemeUI2SurfaceController.TWOSURFACE surfaceType)
        {
            if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Floor)
            {
                return m_floorObjects;
            }
            else
            {
                return m_wallObjects;
            }
        }

        public GameObject GetImhObject()
        {
            return m_imhPanel;
        }

        /// <summary>
        /// Subtracts the number of built-in themes from the active theme index; the +1 and -1
        /// cancel. Example: 5 themes with 2 custom and active index 4 give 4 + 1 - 3 - 1 = 1. A
        /// built-in theme gives a negative result, which is not a valid index into the two-surface
        /// lists.
        /// </summary>
        public int GetCurrentModelCustomIndex()
        {
            return m_currentModelTheme.activeThemeIndex + 1 - (m_themes.themes.Length - m_themes.customThemes.Length) - 1;
        }
        /// <summary>
        /// After the wall or floor option at removeIndex is removed, every custom theme whose
        /// selection is at or above it moves down by one. If the new index is a user PNG, its path
        /// is re-read from the path list. Example with 3 built-in walls and paths a, b, c at
        /// indices 3 to 5: removing 4 moves a theme at 5 to 4, which is list index 1. That entry is
        /// c only once b has left wallPngPaths, as DeleteWallUserPng does.
        /// </summary>
        public void RemoveCustomThemePngJson(ThemeUI2SurfaceController.TWOSURFACE surfaceType, int removeIndex)
        {
            if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Wall || surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
            {
                for (int i = 0; i < m_themes.customThemes.Length; i++)
                {

                    BackgroundPngSetting pngSetting = GetBackgroundPngSetting(m_themes.customThemes[i].name);

                    BackgroundSetting wallSetting = GetBackgroundSetting(m_themes.customThemes[i].name);

                    // Gives custom theme i's position in m_themes.themes, passed to the UI so it
                    // can refresh that theme's icon.
                    int _prevThemeIndex = m_themes.themes.Length - m_themes.customThemes.Length + i;

                    if (wallSetting.wallIndex >= removeIndex)
                    {
                        wallSetting.wallIndex -= 1;
                        int _newThemeIndex = wallSetting.wallIndex + 1 - Singleton<TwoSurfaceThemes>.Instance.initialWallsCount - 1;
                        if (_newThemeIndex >= 0)
                        {
                            pngSetting.wallPngPath = m_currentUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths[_newThemeIndex];
                        }

                        m_themeUIController.SetRemoveThemeIcon(surfaceType, _prevThemeIndex, wallSetting.wallIndex);
                    }
                }
            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.Floor || surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
            {
                for (int i = 0; i < m_themes.customThemes.Length; i++)
                {

                    BackgroundPngSetting pngSetting = GetBackgroundPngSetting(m_themes.customThemes[i].name);

                    BackgroundSetting floorSetting = GetBackgroundSetting(m_themes.customThemes[i].name);

                    int _prevThemeIndex = m_themes.themes.Length - m_themes.customThemes.Length + i;

                    if (floorSetting.floorIndex >= removeIndex)
                    {
                        floorSetting.floorIndex -= 1;
                        int _newThemeIndex = floorSetting.floorIndex + 1 - Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount - 1;
                        if (_newThemeIndex >= 0)
                        {
                            pngSetting.floorPngPath = m_currentUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths[_newThemeIndex];
                        }

                        m_themeUIController.SetRemoveThemeIcon(surfaceType, _prevThemeIndex, floorSetting.floorIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the saved background state, not the pending one.
        /// </summary>
        public TwoSurfaceTheme GetTwoSurfaceThemes()
        {
            return this.m_lastSavedUserBackgroundTheme;
        }

        /// <summary>
        /// Appends one user PNG entry per saved floor and wall path to the given lists, in saved
        /// order, loading each image from disk for its icon. The order matters because a user PNG
        /// at list index n maps to path index n minus the initial count.
        /// </summary>
        public void LoadTwoSurfaceTheme(List<TwoSurfaceThemes.TwoSurfaceParam> floors, List<TwoSurfaceThemes.TwoSurfaceParam> walls)
        {

            // 読み込んだ品のウォールアイテム、フロアアイテムをリストに追加
            List<string> floorPngPath = this.m_lastSavedUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths;
            if (floorPngPath.Count != 0)
            {
                for (int i = 0; i < floorPngPath.Count; i++)
                {
                    TwoSurfaceThemes.TwoSurfaceParam floorItem = new TwoSurfaceThemes.TwoSurfaceParam();
                    floorItem.name = Path.GetFileNameWithoutExtension(floorPngPath[i]);
                    floorItem.nameKey = floorItem.name;
                    floorItem.icon = PNGFileBrowser.ConvertTexture2D(PNGFileBrowser.LoadTexture(floorPngPath[i]));
                    floorItem.prefab = null;
                    floorItem.pngPath = floorPngPath[i];
                    floorItem.isUserPNG = true;
                    floors.Add(floorItem);
                }
            }
            List<string> wallPngPath = this.m_lastSavedUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths;
            if (wallPngPath.Count != 0)
            {
                for (int i = 0; i < wallPngPath.Count; i++)
                {
                    TwoSurfaceThemes.TwoSurfaceParam wallItem = new TwoSurfaceThemes.TwoSurfaceParam();
                    wallItem.name = Path.GetFileNameWithoutExtension(wallPngPath[i]);
                    wallItem.nameKey = wallItem.name;
                    wallItem.icon = PNGFileBrowser.ConvertTexture2D(PNGFileBrowser.LoadTexture(wallPngPath[i]));
                    wallItem.prefab = null;
                    wallItem.pngPath = wallPngPath[i];
                    wallItem.isUserPNG = true;
                    walls.Add(wallItem);
                }
            }
        }

        /// <summary>
        /// Registers a new user PNG. The entry goes to the TwoSurfaceThemes list and the path to
        /// the current, unsaved background state, so it persists only after SaveTwoSurface or
        /// ApplyTheme. For surface types other than the two UserPng ones, only the UI button call
        /// runs.
        /// </summary>
        public void WallFloorUpdate(ThemeUI2SurfaceController.TWOSURFACE surfaceType, string fileName, Sprite sprite, string dstFilePath, string srcFilePath)
        {
            TwoSurfaceThemes.TwoSurfaceParam twoSurfaceInstance = new TwoSurfaceThemes.TwoSurfaceParam();
            twoSurfaceInstance.name = fileName;
            twoSurfaceInstance.nameKey = fileName;
            twoSurfaceInstance.icon = sprite;
            twoSurfaceInstance.prefab = null;
            twoSurfaceInstance.pngPath = dstFilePath;
            twoSurfaceInstance.isUserPNG = true;

            if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
            {
                // PNG File をSRD内部にコピーの処理
                Singleton<TwoSurfaceThemes>.Instance.walls.Add(twoSurfaceInstance);
                this.m_currentUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths.Add(dstFilePath);
                Singleton<PNGFileBrowser>.Instance.CopyPng(PNGFileBrowser.UserPNG.TWOSURFACE);
            }
            else if (surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
            {

                // PNG File をSRD内部にコピーの処理
                Singleton<TwoSurfaceThemes>.Instance.floors.Add(twoSurfaceInstance);
                this.m_currentUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths.Add(dstFilePath);
                Singleton<PNGFileBrowser>.Instance.CopyPng(PNGFileBrowser.UserPNG.TWOSURFACE);
            }
            this.m_themeUI2SurfaceController.AddTwoSurfaceButton(surfaceType);
        }

        /// <summary>
        /// activeIndex is a position in TwoSurfaceThemes.walls. Nothing is removed when no wall
        /// paths are stored. The file on disk is deleted only when exactly one stored path has that
        /// file name, so an image still listed by another entry stays on disk. The path entry is
        /// removed before the walls entry, as RemoveCustomThemePngJson expects.
        /// </summary>
        public void DeleteWallUserPng(int activeIndex)
        {
            string removeName = Path.GetFileNameWithoutExtension(Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].pngPath);
            if (this.m_currentUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths.Count == 0)
            {
                Debug.Log("UserPng is about to be erased even though there is no saved data !!");
                return;
            }
            int removeNameCnt = 0;
            foreach (string path in this.m_currentUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths)
            {
                if (Path.GetFileNameWithoutExtension(path) == removeName)
                {
                    removeNameCnt++;
                }
            }
            if (removeNameCnt == 1)
            {
                if (File.Exists(Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].pngPath))
                {
                    File.Delete(Singleton<TwoSurfaceThemes>.Instance.walls[activeIndex].pngPath);
                }
                else
                {
                    Debug.Log("No Delete Wall PNG File Path");
                }
            }
            // The +1 and -1 cancel. Example: activeIndex 4 with 3 built-in walls gives path index
            // 1.
            int currentThemeIndex = activeIndex + 1 - Singleton<TwoSurfaceThemes>.Instance.initialWallsCount - 1;
            this.m_currentUserBackgroundTheme.twoSurfacePngSetting.wallPngPaths.RemoveAt(currentThemeIndex);
            Singleton<TwoSurfaceThemes>.Instance.walls.RemoveAt(activeIndex);
        }
        /// <summary>
        /// Same steps as DeleteWallUserPng, applied to floors and floorPngPaths.
        /// </summary>
        public void DeleteFloorUserPng(int activeIndex)
        {
            string removeName = Path.GetFileNameWithoutExtension(Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].pngPath);
            if (this.m_currentUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths.Count == 0)
            {
                Debug.Log("UserPng is about to be erased even though there is no saved data !!");
                return;
            }
            int removeNameCnt = 0;
            foreach (string path in this.m_currentUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths)
            {
                if (Path.GetFileNameWithoutExtension(path) == removeName)
                {
                    removeNameCnt++;
                }
            }
            if (removeNameCnt == 1)
            {
                if (File.Exists(Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].pngPath))
                {
                    File.Delete(Singleton<TwoSurfaceThemes>.Instance.floors[activeIndex].pngPath);
                }
                else
                {
                    Debug.Log("No Delete Floor PNG File Path");
                }
            }

            int currentThemeIndex = activeIndex + 1 - Singleton<TwoSurfaceThemes>.Instance.initialFloorsCount - 1;
            this.m_currentUserBackgroundTheme.twoSurfacePngSetting.floorPngPaths.RemoveAt(currentThemeIndex);
            Singleton<TwoSurfaceThemes>.Instance.floors.RemoveAt(activeIndex);
        }



        public GameObject GetThemeObject()
        {
            return m_themeObjects[m_currentModelTheme.activeThemeIndex];
        }

        /// <summary>
        /// Reads the saved copy, not the pending one that GetLightSettings returns.
        /// </summary>
        public List<LightSetting> GetSavedLightSettings(int _themeIndex)
        {
            return m_lastSavedModelTheme.themes[_themeIndex].lightSettings;
        }

        public List<Light> GetLights(int _themeIndex)
        {
            return m_themeLights[_themeIndex];
        }

        /// <summary>
        /// Restores one light's temperature, strength, color and angle from the spawn-time snapshot
        /// and applies them to the light. The on/off flag is kept, and only the current copy
        /// changes until SaveLightSettings.
        /// </summary>
        public void ResetLight(int _themeIndex, int _lightIndex)
        {
            LightData lightData = m_initialLightData[_themeIndex][_lightIndex];
            LightSetting lightSetting = m_currentModelTheme.themes[_themeIndex].lightSettings[_lightIndex];

            // 各ライト設定を現在のライトデータに基づいて更新する
            lightSetting.temperature = lightData.temperature;
            lightSetting.strength = lightData.intensity;
            lightSetting.color = lightData.color;
            lightSetting.angle = lightData.angle;

            // ライト設定を適用する
            SetLightPropertiesFromLightSetting(lightSetting, m_themeLights[_themeIndex][_lightIndex]);
        }

        /// <summary>
        /// Commits only the active theme's settings for this model. The fading lights are refreshed
        /// only when that theme is also the saved active theme. Because m_lastSavedModelTheme is an
        /// element of the saved user theme, the replaced entry is what SaveUserTheme writes.
        /// </summary>
        public void SaveLightSettings()
        {
            // 現在のモデル設定をコピーし、保存済みの設定を更新
            m_lastSavedModelTheme.themes[m_currentModelTheme.activeThemeIndex] = m_currentModelTheme.themes[m_currentModelTheme.activeThemeIndex].Clone();
            // 現在のモデル設定にフォーカスが当たっている場合、ライトの設定を更新
            if (m_lastSavedModelTheme.activeThemeIndex == m_currentModelTheme.activeThemeIndex)
            {
                UpdateLightsForFading();
            }
            // ユーザー設定を保存
            SaveUserTheme();
        }

        /// <summary>
        /// Discards pending edits to the active theme's lights by cloning the saved setting back
        /// and reapplying it to the lights by position.
        /// </summary>
        public void SetLastSavedLightSettings()
        {
            // 最後に保存したライトの設定をコピー
            m_currentModelTheme.themes[m_currentModelTheme.activeThemeIndex] = m_lastSavedModelTheme.themes[m_currentModelTheme.activeThemeIndex].Clone();

            // 現在のテーマとライトの設定を取得
            ThemeSetting themeSetting = m_currentModelTheme.themes[m_currentModelTheme.activeThemeIndex];
            List<Light> lights = m_themeLights[m_currentModelTheme.activeThemeIndex];

            // 各ライトの設定を更新する
            for (int i = 0; i < themeSetting.lightSettings.Count; i++)
            {
                SetLightPropertiesFromLightSetting(themeSetting.lightSettings[i], lights[i]);
            }
        }

        /// <summary>
        /// Discards all pending user theme edits, then shows the saved active theme, passing the
        /// index shown before the revert as the previous theme. The background state is not
        /// reverted here.
        /// </summary>
        public void SetLastSavedTheme()
        {
            // 現在のモデルの活動中のテーマインデックスを保存する
            int prevThemeIndex = m_currentModelTheme.activeThemeIndex;

            // ユーザーの最後に保存したテーマをコピーする
            m_currentUserTheme = m_lastSavedUserTheme.Clone();

            // 現在のモデルのテーマをユーザーテーマから取得
            m_currentModelTheme = m_currentUserTheme.models.Find(x => x.name == m_modelName);

            // 保存されていたモデル設定、前のテーマインデックスを使用して、モデルのテーマを設定
            SetThemeForLoadedModel(m_lastSavedModelTheme, prevThemeIndex);
        }

        /// <summary>
        /// Returns the saved theme of the model in a layout tuple. Any exception, such as a missing
        /// saved entry or no saved user theme yet, falls back to the first theme.
        /// </summary>
        public Theme GetTheme(LayoutDataTuple _tuple)
        {
            // レイアウトデータからモデル名を取得し、それを使用して、現在保存されているそのモデルのテーマを取得
            try
            {
                string _name = GetCurrentModelName(_tuple);
                Model lastSavedModelTheme = m_lastSavedUserTheme.models.Find(x => x.name == _name);
                return m_themes.themes[lastSavedModelTheme.activeThemeIndex];
            }
            catch
            {
                return m_themes.themes[0];
            }
        }

        /// <summary>
        /// Theme objects without an IThemeFader component are skipped; hidden instances receive the
        /// command too.
        /// </summary>
        public void FadeIn(float _time)
        {
            // 各 Model のテーマオブジェクトにフェードインコマンドを発行する
            foreach (GameObject themeObject in m_themeObjects)
            {
                themeObject.GetComponent<IThemeFader>()?.FadeIn(_time);
            }
        }

        public void FadeOut(float _time)
        {
            // 各 Model のテーマオブジェクトにフェードアウトコマンドを発行する
            foreach (GameObject themeObject in m_themeObjects)
            {
                themeObject.GetComponent<IThemeFader>()?.FadeOut(_time);
            }
        }

        /// <summary>
        /// Drops the entry whose name equals the path, then saves. The saved state becomes a clone
        /// of the whole current user theme, so any other pending edits are written as well. Does
        /// nothing when no user theme is loaded or no entry matches.
        /// </summary>
        public void ModelRemoved(string _path)
        {
            if (m_currentUserTheme == null)
            {
                return;
            }
            Model model = m_currentUserTheme.models.Find(x => x.name == _path);
            if (model == null)
            {
                return;
            }
            m_currentUserTheme.models.Remove(model);
            m_lastSavedUserTheme = m_currentUserTheme.Clone();
            SaveUserTheme();
        }


        #region private

        /// <summary>
        /// Cloned in Awake and extended with the custom themes in Initialize; its themes,
        /// customThemes and defaultThemes arrays are read from here.
        /// </summary>
        [Header("Data")]
        [SerializeField]
        private Themes m_themes;
        [SerializeField]
        private Transform m_themeParent;

        [Header("Dependencies")]
        [SerializeField]
        private AddLocalization m_localization;
        [SerializeField]
        private ThemeUIController m_themeUIController;
        [SerializeField]
        private ThemeUI2SurfaceController m_themeUI2SurfaceController;
        [SerializeField]
        private LightFadingController m_lightFadingController;
        /// <summary>
        /// Holds the panel prefab until SpawnThemePrefabs replaces it with the spawned instance.
        /// </summary>
        [SerializeField]
        private GameObject m_imhPanel;

        /// <summary>
        /// Appended as the last wall object of each two-surface theme; ChangeTheme sets the user
        /// PNG texture on it.
        /// </summary>
        [SerializeField]
        public GameObject m_wallUserPng;
        /// <summary>
        /// Appended as the last floor object of each two-surface theme; ChangeTheme sets the user
        /// PNG texture on it.
        /// </summary>
        [SerializeField]
        public GameObject m_floorUserPng;

        private string m_userThemeFilePathOld;
        private string m_userThemeFilePath;
        private string m_userThemeForHDRPFilePath;
        private string m_twoSurfaceFilePath;

        /// <summary>
        /// Saved state: what was last read from or written to JSON.
        /// </summary>
        private UserTheme m_lastSavedUserTheme;
        private Model m_lastSavedModelTheme;

        /// <summary>
        /// Current state: clones of the saved state that UI edits change. m_currentModelTheme is an
        /// element of m_currentUserTheme.models.
        /// </summary>
        private UserTheme m_currentUserTheme;
        private Model m_currentModelTheme;

        /// <summary>
        /// Background counterparts of the saved and current user themes, kept apart the same way.
        /// </summary>
        private TwoSurfaceTheme m_lastSavedUserBackgroundTheme;
        private Background m_lastSavedModelBackgroundTheme;
        private TwoSurfaceTheme m_currentUserBackgroundTheme;
        private Background m_currentModelBackgroundTheme;
        [HideInInspector]
        public List<GameObject> floorParent;
        [HideInInspector]
        public List<GameObject> wallParent;

        /// <summary>
        /// Starts empty so the destroy loop in SpawnThemePrefabs does nothing on its first call.
        /// </summary>
        private GameObject[] m_themeObjects = new GameObject[0];
        /// <summary>
        /// The outer index is the two-surface theme, as given by GetCurrentModelCustomIndex. The
        /// inner index is the floor option: built-in prefabs followed by the user PNG object.
        /// </summary>
        private List<List<GameObject>> m_floorObjects = new List<List<GameObject>>();
        private List<List<GameObject>> m_wallObjects = new List<List<GameObject>>();

        /// <summary>
        /// Per theme, the light values recorded at spawn; m_themeLights holds the editable lights
        /// in the same order as these values.
        /// </summary>
        private List<List<LightData>> m_initialLightData = new List<List<LightData>>();
        private List<List<Light>> m_themeLights = new List<List<Light>>();

        /// <summary>
        /// Key of the loaded model's entry in the user theme's models, set by ModelLoaded and
        /// CreateDioramaTheme.
        /// </summary>
        private string m_modelName;

        public static event System.Action<Theme> OnThemeChange;
        #endregion
    }
}
