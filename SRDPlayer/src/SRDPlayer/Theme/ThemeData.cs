/*
 * Defines the serializable theme data that the player stores and edits. A two-surface theme holds
 * a list of chosen wall and floor backgrounds plus lists of user PNG paths. A user theme holds
 * models, and each model holds several theme settings with lights, sky-box and exposure entries, a
 * volume-profile index and information-panel image data. TwoSurfaceThemes is a singleton catalogue
 * of the selectable wall and floor entries. The Clone methods chain downward, so cloning a
 * UserTheme builds new models, settings, lights and sky-box entries, and cloning a TwoSurfaceTheme
 * builds new backgrounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SRDPlayer.Theme
{
    /// <summary>
    /// 2Surfaceのテーマのデータ
    /// </summary>
    [Serializable]

    public class TwoSurfaceTheme
    {
        // 2Surfaceのマテリアル
        public List<Background> backgrounds = new List<Background>();
        // 2SurfaceのPNG情報
        public TwoSurfacePngSetting twoSurfacePngSetting = new TwoSurfacePngSetting();

        /// <summary>
        /// Every Background gets its own clone. The two PNG path lists are assigned by reference,
        /// so the clone and the original share the same floorPngPaths and wallPngPaths list
        /// objects, and a change to either list shows in both.
        /// </summary>
        public TwoSurfaceTheme Clone()
        {
            TwoSurfaceTheme twoSurfaceTheme = new TwoSurfaceTheme();
            twoSurfaceTheme.twoSurfacePngSetting.floorPngPaths = this.twoSurfacePngSetting.floorPngPaths;
            twoSurfaceTheme.twoSurfacePngSetting.wallPngPaths = this.twoSurfacePngSetting.wallPngPaths;

            foreach (Background background in backgrounds)
            {
                twoSurfaceTheme.backgrounds.Add(background.Clone());
            }
            return twoSurfaceTheme;
        }
    }

    /// <summary>
    /// 実際に設定された背景
    /// </summary>
    [Serializable]
    public class Background
    {
        public string name;
        // 床と壁の設定
        public BackgroundSetting backgroundSetting = new BackgroundSetting();
        //ユーザーPNG画像の設定
        public BackgroundPngSetting pngSetting = new BackgroundPngSetting();

        /// <summary>
        /// The nested initializers set fields on the BackgroundSetting and BackgroundPngSetting
        /// instances that the new Background already created through its field initializers,
        /// instead of replacing them. As a result, no sub-object is shared with the source.
        /// </summary>
        public Background Clone()
        {
            return new Background()
            {
                name = this.name,
                backgroundSetting =
                {
                    floorIndex = this.backgroundSetting.floorIndex,
                    wallIndex = this.backgroundSetting.wallIndex
                },
                pngSetting =
                {
                    floorPngPath = this.pngSetting.floorPngPath,
                    wallPngPath = this.pngSetting.wallPngPath
                }
            };
        }
    }

    /// <summary>
    /// 床と壁の設定
    /// </summary>
    [Serializable]
    public class BackgroundSetting
    {
        /// <summary>
        /// ThemeUIController passes these values as the index to GetTwoSurfaceIcon. It also
        /// compares them with TwoSurfaceThemes.initialFloorsCount - 1 and initialWallsCount - 1 to
        /// decide whether to show the "nothing" overlay.
        /// </summary>
        public int floorIndex;
        public int wallIndex;
    }

    /// <summary>
    /// 背景のPNG設定
    /// </summary>
    [Serializable]
    public class BackgroundPngSetting
    {
        public string floorPngPath;
        public string wallPngPath;
    }

    /// <summary>
    /// 2SurfaceのPNG設定
    /// </summary>
    [Serializable]
    public class TwoSurfacePngSetting
    {
        /// <summary>
        /// These fields have no initializer, so on a plain new instance both lists are null until
        /// something assigns them. TwoSurfaceTheme.Clone copies these references rather than the
        /// lists.
        /// </summary>
        public List<string> floorPngPaths;
        public List<string> wallPngPaths;
    }

    /// <summary>
    /// Two Surfaceのデータ
    /// </summary>
    public class TwoSurfaceThemes : Singleton<TwoSurfaceThemes>
    {
        /// <summary>
        /// Each instance is one selectable floor or wall entry. The attribute lets Unity serialize
        /// the floors and walls lists that hold it.
        /// </summary>
        [Serializable]
        public class TwoSurfaceParam
        {
            public string name;
            public string nameKey;
            public Sprite icon;
            public GameObject prefab;
            public string pngPath;
            public bool isUserPNG;
        }

        /// <summary>
        /// ThemeUIController treats index count - 1 as the "nothing" choice. For example, with
        /// initialFloorsCount 5, a floorIndex of 4 turns the NothingFloor overlay on, and any other
        /// floorIndex turns it off. The wall count works the same way.
        /// </summary>
        public int initialFloorsCount;
        public int initialWallsCount;

        [SerializeField]
        public List<TwoSurfaceParam> floors = new List<TwoSurfaceParam>();
        public List<TwoSurfaceParam> walls = new List<TwoSurfaceParam>();

    }

    /// <summary>
    /// ユーザーテーマのモデル
    /// </summary>
    [Serializable]
    public class UserTheme
    {
        /// <summary>
        /// Each Model is cloned in list order, so the new list has the same count and order as the
        /// source.
        /// </summary>
        public UserTheme Clone()
        {
            UserTheme userTheme = new UserTheme();
            foreach (Model model in models)
            {
                userTheme.models.Add(model.Clone());
            }
            return userTheme;
        }

        public List<Model> models = new List<Model>();
        
    }

    /// <summary>
    /// テーマのモデル
    /// </summary>
    [Serializable]
    public class Model
    {
        public bool isPrefab;

        public string name;

        public int activeThemeIndex;

        public List<ThemeSetting> themes = new List<ThemeSetting>();


        /// <summary>
        /// Copies the three scalar fields and clones every ThemeSetting, so editing the copy's
        /// themes leaves the source model unchanged.
        /// </summary>
        public Model Clone()
        {
            Model model = new Model();
            model.isPrefab = this.isPrefab;
            model.name = this.name;
            model.activeThemeIndex = this.activeThemeIndex;

            foreach (ThemeSetting setting in themes)
            {
                model.themes.Add(setting.Clone());
            }
            return model;
        }

    }

    /// <summary>
    /// テーマの設定
    /// </summary>
    [Serializable]
    public class ThemeSetting
    {
        public string name;


        //ImfomationPanel専用設定
        public ImhPngSetting imhPngSetting = new ImhPngSetting ();

        //ライト
        public List<LightSetting> lightSettings = new List<LightSetting>();
        //VLM
        public int volumeProfileIndex;
        //Exposure&スカイボックスの設定
        public List<SkyBoxAndExposureSetting> skyBoxAndExposureSettings = new List<SkyBoxAndExposureSetting>();

        /// <summary>
        /// The copy keeps its own ImhPngSetting object, and only the path and the enable flag are
        /// copied into it. Light and sky-box entries are cloned one by one in order, so lookups by
        /// index give matching entries in the source and the copy.
        /// </summary>
        public ThemeSetting Clone()
        {
            ThemeSetting setting = new ThemeSetting();
            setting.name = this.name;
            setting.imhPngSetting.imhPngPath = this.imhPngSetting.imhPngPath;
            setting.imhPngSetting.imhPanelEnable = this.imhPngSetting.imhPanelEnable;
            setting.volumeProfileIndex = this.volumeProfileIndex;
            foreach (LightSetting lightSetting in lightSettings)
            {
                setting.lightSettings.Add(lightSetting.Clone());
            }
            foreach (SkyBoxAndExposureSetting skyBoxAndExposureSetting in skyBoxAndExposureSettings)
            {
                setting.skyBoxAndExposureSettings.Add(skyBoxAndExposureSetting.Clone());
            }
            return setting;
        }
    }

    [Serializable]
    public class ImhPngSetting
    {
        public string imhPngPath;
        public bool imhPanelEnable;
    }

    [Serializable]
    public class SkyBoxAndExposureSetting
    {
        public int selectedExposureMode;
        public float exposureValue;
        public int selectedSkyboxMode;

        public SkyBoxAndExposureSetting Clone()
        {
            return new SkyBoxAndExposureSetting()
            {
                selectedExposureMode = this.selectedExposureMode,
                exposureValue = this.exposureValue,
                selectedSkyboxMode = this.selectedSkyboxMode
            };
        }
    }

    [Serializable]
    public class LightSetting
    {
        public string name;
        public bool flag;
        public float temperature;
        public float strength;
        public Color color;
        public float angle;

        /// <summary>
        /// All six fields are value types or strings, and Color is a struct, so this field-by-field
        /// copy shares no mutable state with the source.
        /// </summary>
        public LightSetting Clone()
        {
            return new LightSetting()
            {
                name = this.name,
                flag = this.flag,
                temperature = this.temperature,
                strength = this.strength,
                color = this.color,
                angle = this.angle
            };
        }
    }
}
