/*
 * Holds one light's settings: a name, a flag, colour temperature, intensity, colour and angle,
 * filled field by field after the empty constructor or all at once.
 */
using UnityEngine;

namespace SRDPlayer.Theme
{
    public class LightData
    {
        public string name;
        public bool flag;
        public float temperature;
        public float intensity;
        public Color color;
        public float angle;

        public LightData() { }
        /// <summary>
        /// Copies each argument into the field of the same name.
        /// </summary>
        public LightData(string _name, bool _flag, float _temperature, float _intensity, Color _color, float _angle)
        {
            name = _name;
            flag = _flag;
            temperature = _temperature;
            intensity = _intensity;
            color = _color;
            angle = _angle;
        }
    }
}
