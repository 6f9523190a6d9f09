/*
 * Holds a snapshot of a light's flag, colour temperature, colour, intensity and angle; Clone
 * copies every field, all value types, into a new independent instance.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class initLightSourceLightData
    {
        public bool flag;
        public float colorTemperature;
        public Color color;
        public float intensity;
        public float angle;

        public initLightSourceLightData Clone()
        {
            return new initLightSourceLightData
            {
                flag = flag, colorTemperature = colorTemperature, color = color, intensity = intensity, angle = angle
            };

        }
    }
}
