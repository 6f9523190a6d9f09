// Stand-in for the Unity engine (UnityEngine.Rendering.HighDefinition): HDRP light data joined to the Light, sky/exposure volume components and custom pass volumes; data holders, nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.HighDefinition
{
    public enum HDLightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightUnit
    {
        Lumen,
        Candela,
        Lux,
        Nits,
        Ev100
    }

    public enum ExposureMode
    {
        Fixed = 0,
        Automatic = 1,
        AutomaticHistogram = 4,
        CurveMapping = 2,
        UsePhysicalCamera = 3
    }

    public enum CustomPassInjectionPoint
    {
        BeforeRendering = 0,
        AfterOpaqueDepthAndNormal = 5,
        AfterOpaqueAndSky = 6,
        BeforePreRefraction = 4,
        BeforeTransparent = 1,
        BeforePostProcess = 2,
        AfterPostProcess = 3
    }

    [Serializable]
    public sealed class ExposureModeParameter : VolumeParameter<ExposureMode>
    {
        public ExposureModeParameter(ExposureMode value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public sealed class Exposure : VolumeComponent
    {
        public ExposureModeParameter mode = new ExposureModeParameter(ExposureMode.Fixed);
        public FloatParameter fixedExposure = new FloatParameter(0f);
        public FloatParameter compensation = new FloatParameter(0f);
        public FloatParameter limitMin = new FloatParameter(-1f);
        public FloatParameter limitMax = new FloatParameter(14f);
    }

    public abstract class SkySettings : VolumeComponent
    {
        public ClampedFloatParameter rotation = new ClampedFloatParameter(0f, 0f, 360f);
        public FloatParameter exposure = new FloatParameter(0f);
        public MinFloatParameter multiplier = new MinFloatParameter(1f, 0f);
    }

    [Serializable]
    public sealed class HDRISky : SkySettings
    {
        public CubemapParameter hdriSky = new CubemapParameter(null);
    }

    public class HDAdditionalLightData : MonoBehaviour
    {
        private float m_OwnIntensity = 1f;
        private HDLightType m_OwnType = HDLightType.Point;
        private Color m_OwnColor = Color.white;

        public LightUnit lightUnit { get; set; } = LightUnit.Lumen;

        private Light LegacyLight => gameObject != null ? gameObject.GetComponent<Light>() : null;

        public float intensity
        {
            get => LegacyLight != null ? LegacyLight.intensity : m_OwnIntensity;
            // The value is copied onto Light.intensity as is, whatever lightUnit says, while HDRP
            // converts between units before setting the Light.
            set
            {
                m_OwnIntensity = value;
                if (LegacyLight != null)
                {
                    LegacyLight.intensity = value;
                }
            }
        }

        public HDLightType type
        {
            get
            {
                Light l = LegacyLight;
                if (l == null)
                {
                    return m_OwnType;
                }
                switch (l.type)
                {
                    case LightType.Directional: return HDLightType.Directional;
                    case LightType.Spot: return HDLightType.Spot;
                    case LightType.Point: return HDLightType.Point;
                    default: return HDLightType.Area;
                }
            }
            set
            {
                m_OwnType = value;
                Light l = LegacyLight;
                if (l != null)
                {
                    switch (value)
                    {
                        case HDLightType.Directional: l.type = LightType.Directional; break;
                        case HDLightType.Spot: l.type = LightType.Spot; break;
                        case HDLightType.Point: l.type = LightType.Point; break;
                        default: l.type = LightType.Rectangle; break;
                    }
                }
            }
        }

        public Color color
        {
            get => LegacyLight != null ? LegacyLight.color : m_OwnColor;
            set => SetColor(value);
        }

        public void SetIntensity(float intensity) => this.intensity = intensity;

        public void SetIntensity(float intensity, LightUnit unit)
        {
            lightUnit = unit;
            this.intensity = intensity;
        }

        public void SetColor(Color color)
        {
            m_OwnColor = color;
            if (LegacyLight != null)
            {
                LegacyLight.color = color;
            }
        }

        public void SetColor(Color color, float colorTemperature)
        {
            SetColor(color);
            if (LegacyLight != null && colorTemperature >= 0f)
            {
                LegacyLight.colorTemperature = colorTemperature;
            }
        }

        public void EnableColorTemperature(bool enable)
        {
            if (LegacyLight != null)
            {
                LegacyLight.useColorTemperature = enable;
            }
        }

        public void SetSpotAngle(float angle)
        {
            if (LegacyLight != null)
            {
                LegacyLight.spotAngle = angle;
            }
        }
    }

    [Serializable]
    public class CustomPass
    {
        public string name = "Custom Pass";
        public bool enabled = true;
    }

    public class CustomPassVolume : MonoBehaviour
    {
        public bool isGlobal = true;
        public float priority;
        public CustomPassInjectionPoint injectionPoint = CustomPassInjectionPoint.BeforeTransparent;
        public List<CustomPass> customPasses = new List<CustomPass>();
    }
}
