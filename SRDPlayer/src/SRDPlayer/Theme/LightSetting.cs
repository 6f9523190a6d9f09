/*
 * Serializable data containers. DataListP holds two lists of LightParentDataList. Each
 * LightParentDataList holds a model name, three lists of LightData_Old grouped as studio, outdoor
 * and indoor, and an index. LightData_Old pairs a Light reference with an intensity, a colour and
 * two integer values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SRDPlayer.Theme
{
    [System.Serializable]
    public class DataListP
    {
        public List<LightParentDataList> dataListPrefabs;
        public List<LightParentDataList> dataListDynamic;
    }

    [System.Serializable]
    public class LightParentDataList
    {
        public string                   modelName;
        public List<LightData_Old>       studioLights;
        public List<LightData_Old>       outdoorLights;
        public List<LightData_Old>       indoorLights;

        public int                      lightIndex;
    }

    [System.Serializable]
    public class LightData_Old
    {
        public string                   lightName;
        public Light                    light;

        public float                    intensity;
        public UnityEngine.Color        color;

        public int                      dropdownValueLight;
        public int                      temperatureValueLight;
    }
}
