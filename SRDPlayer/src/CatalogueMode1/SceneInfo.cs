using System;
using UnityEngine;

namespace CatalogueMode1
{
    /// <summary>
    /// The saved state of one catalogue model: its three lights, default preset and, for each
    /// preset slot, the model's placement and thumbnail path. A zero scale marks an empty slot.
    /// </summary>
    [Serializable]
    public class SceneInfo
    {
        public const int PresetCount = 4;

        public string modelName;
        public int modelID;
        public ModelLightData sunLight = new ModelLightData();
        public ModelLightData focusLight = new ModelLightData();
        public ModelLightData candleLight = new ModelLightData();
        public int defaultPreset;
        public Vector3[] position = new Vector3[PresetCount];
        public Quaternion[] rotation = new Quaternion[PresetCount];
        public Vector3[] scale = new Vector3[PresetCount];
        public string[] PresetThumbnailPaths = new string[PresetCount];
    }
}
