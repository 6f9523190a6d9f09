/*
 * Holds the two saved lists of SceneInfo entries, which are loaded once from two JSON files under
 * FileHandler's path when the component wakes and written back whole only when UpdateModelInfoJSON
 * is called. Callers change the public lists, or copy a SceneLight's values into a ModelLightData
 * with the two Save methods, and then call UpdateModelInfoJSON with the matching flag. Instance
 * points at the last saver to wake.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CatalogueMode1
{
    /// <summary>
    /// Keeps the catalogue's saved model states: built-in models in one file and models imported
    /// during this run in another. Both lists are read from their files when the saver wakes.
    /// </summary>
    public class SceneDataSaver : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until a saver has woken and null again after that saver is
        /// destroyed.
        /// </summary>
        public static SceneDataSaver Instance { get; private set; }

        public string fileName = "SceneInfo.json";
        public string fileNameDynamic = "SceneInfoDynamic.json";
        /// <summary>
        /// Replaced rather than filled in Awake, so anything put in a list before Awake is lost.
        /// </summary>
        public List<SceneInfo> entries = new List<SceneInfo>();
        public List<SceneInfo> entriesDynamic = new List<SceneInfo>();

        private void Awake()
        {
            Instance = this;
            // A missing file, an empty file or JSON that yields no array all give an empty list,
            // so Read never hands back null.
            entries = Read(fileName);
            entriesDynamic = Read(fileNameDynamic);
        }

        private void OnDestroy()
        {
            // Only the saver that Instance points at clears it, so destroying an older saver after
            // a newer one has woken keeps the newer one.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Copies the light's current state into lightData without touching disk. radius takes the
        /// SceneLight's currentDist, and lightPos takes its local position, not its world position.
        /// </summary>
        public void SaveLightPropertiesFromModelDataJSON(ModelLightData lightData, SceneLight sceneLight)
        {
            lightData.lightName = sceneLight.name;
            lightData.LightAngle = sceneLight.LightAngle;
            lightData.intensity = sceneLight.light.intensity;
            lightData.range = sceneLight.light.range;
            lightData.lightPos = sceneLight.light.transform.localPosition;
            lightData.radius = sceneLight.currentDist;
            lightData.color = sceneLight.light.color;
            lightData.IsOn = sceneLight.IsOn;
        }

        /// <summary>
        /// Copies only the panel values (slider positions and hue) into lightData, alongside the
        /// light values copied by the method above.
        /// </summary>
        public void SaveLightUIFromModelDataJSON(ModelLightData lightData, SceneLight sceneLight)
        {
            lightData.boxSliderValue = sceneLight.boxSliderValue;
            lightData.boxSliderValueY = sceneLight.boxSliderValueY;
            lightData.hueValue = sceneLight.hueValue;
            lightData.intensitySliderValue = sceneLight.intensitySliderValue;
            lightData.rotateSliderValue = sceneLight.rotateSliderValue;
        }

        public void UpdateModelInfoJSON(bool dynamic)
        {
            // The flag picks the file and the list together: true writes entriesDynamic to
            // fileNameDynamic, and false writes entries to fileName.
            string name = dynamic ? fileNameDynamic : fileName;
            List<SceneInfo> list = dynamic ? entriesDynamic : entries;
            // The whole list overwrites the file each time, so the file matches the list in memory
            // after every call.
            File.WriteAllText(FileHandler.GetPath(name), JsonHelper.ToJson(list.ToArray(), true));
        }

        private static List<SceneInfo> Read(string name)
        {
            string path = FileHandler.GetPath(name);
            if (!File.Exists(path))
            {
                return new List<SceneInfo>();
            }
            string json = File.ReadAllText(path);
            if (string.IsNullOrEmpty(json))
            {
                return new List<SceneInfo>();
            }
            SceneInfo[] items = JsonHelper.FromJson<SceneInfo>(json);
            return items == null ? new List<SceneInfo>() : new List<SceneInfo>(items);
        }
    }
}
