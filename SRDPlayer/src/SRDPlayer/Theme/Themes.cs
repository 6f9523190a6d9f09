/*
 * Holds the theme catalogue as a ScriptableObject asset, created from the "Create themes" menu
 * entry, together with the serializable data types its lists and arrays use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SRDPlayer.Theme
{
    [CreateAssetMenu(fileName = "Theme", menuName = "Create themes")]
    public class Themes : ScriptableObject
    {
        /// <summary>
        /// Pairs an integer colour temperature with a colour string.
        /// </summary>
        public List<TemperatureColorPair> temperatureColorPairs = new List<TemperatureColorPair>();
        public List<LightIntensity> lightIntensities = new List<LightIntensity>();

        /// <summary>
        /// New assets start at 6500.
        /// </summary>
        public float defaultTemperature = 6500;

        public Theme[] themes;
        public Theme[] customThemes;
        public DefaultTheme[] defaultThemes;
        [Header("2 Surface Add Icon")]
        public Sprite addPngIcon;
    }

    [System.Serializable]
    public class Theme
    {
        public string name;
        public string nameKey;
        public Sprite icon;
        public float[] temperatures;
        public GameObject prefab;
        public bool applyOffset;
        public Vector3 center;
        public bool twoSurface = false;
        /// <summary>
        /// Opaque black unless set in the asset.
        /// </summary>
        public Color ambientColor = new Color(0f, 0f, 0f, 1f);
        public GlobalMenuFaderParam globalMenuFaderParam;
        public List<VolumeProfile> volumeProfile;

    }
    /// <summary>
    /// Intensity range and default for one Unity light type; new entries start at a minimum of 0, a
    /// maximum of 1 and a default of 1.
    /// </summary>
    [System.Serializable]
    public class LightIntensity
    {
        public LightType type;
        public float minIntensity;
        public float maxIntensity = 1f;
        public float defaultIntensity = 1f;

    }

    [System.Serializable]
    public class TemperatureColorPair
    {
        public int temperature;
        public string color;
    }

    /// <summary>
    /// Links a model name to the ThemeId used for it.
    /// </summary>
    [System.Serializable]
    public class DefaultTheme
    {
        public string modelName;
        public ThemeId themeIndex;
    }
}
