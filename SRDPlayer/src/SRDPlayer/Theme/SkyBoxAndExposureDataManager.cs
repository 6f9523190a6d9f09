/*
 * Applies sky box and exposure settings to the Volume of the active theme. Set keeps the settings
 * lists and copies the entry at the theme's volumeProfileIndex into the working fields, then
 * applies that entry. Applying means assigning the indexed profile to m_selectedVolume and then
 * setting its Exposure mode and fixed value. SetVolumeObject must have found m_selectedVolume
 * before any apply, because every apply step dereferences it. SaveSkyBoxAndExposureSetting writes
 * the working fields back into the lists and applies them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SRDPlayer.Theme
{



    // Semua variabel yang bertujuan untuk data
    public class SkyBoxAndExposureDataManager : Singleton<SkyBoxAndExposureDataManager>
    {
        public enum SettingMode { Fixed = 1 }
        public enum EnvironmentMode { StaticLighting = 1 }
        public List<SkyBoxAndExposureSetting>   skyBoxAndExposureSettings;
        public ThemeSetting                     themeSetting;

        public int volumeProfileIndex;
        public int selectedExposureMode;
        public float currentExposureValue;
        public int selectedSkyboxMode;

        public bool setPreValueFlag                 = false;

        public List<VolumeProfile> m_volumeProfileList;
        public Volume m_selectedVolume;


        /// <summary>
        /// _themeSetting.volumeProfileIndex must be a valid index into the settings list, or the
        /// copies below throw.
        /// </summary>
        public void Set(List<SkyBoxAndExposureSetting> _SkyBoxAndExposureSettings, ThemeSetting _themeSetting , Theme _theme)
        {
            skyBoxAndExposureSettings             = _SkyBoxAndExposureSettings;
            themeSetting                        = _themeSetting;
            volumeProfileIndex                  = _themeSetting.volumeProfileIndex;
            selectedExposureMode                = _SkyBoxAndExposureSettings[_themeSetting.volumeProfileIndex].selectedExposureMode;
            currentExposureValue                = _SkyBoxAndExposureSettings[_themeSetting.volumeProfileIndex].exposureValue;
            selectedSkyboxMode                  = _SkyBoxAndExposureSettings[_themeSetting.volumeProfileIndex].selectedSkyboxMode;

            SetValueForSkyBoxAndExposureSetting();
        }

        public void SetValueForSkyBoxAndExposureSetting()
        {
            SetVolumeProfile(themeSetting.volumeProfileIndex);
            ChangeExposureMode(skyBoxAndExposureSettings[themeSetting.volumeProfileIndex].selectedExposureMode);
            SetExposureValue(skyBoxAndExposureSettings[themeSetting.volumeProfileIndex].exposureValue);
        }

        /// <summary>
        /// The working fields are written back at volumeProfileIndex, and
        /// SetValueForSkyBoxAndExposureSetting then reads that same entry, so the volume reflects
        /// what was just saved.
        /// </summary>
        public void SaveSkyBoxAndExposureSetting()
        {
            themeSetting                        .volumeProfileIndex             = volumeProfileIndex;
            skyBoxAndExposureSettings[volumeProfileIndex]  .selectedExposureMode   = selectedExposureMode;
            skyBoxAndExposureSettings[volumeProfileIndex]  .exposureValue          = currentExposureValue;
            skyBoxAndExposureSettings[volumeProfileIndex]  .selectedSkyboxMode     = selectedSkyboxMode;
            SetValueForSkyBoxAndExposureSetting();
        }


        /// <summary>
        /// Takes the child named "Volume" of each active theme root, so when several are active the
        /// last one in the list wins. A null theme list leaves m_selectedVolume unchanged.
        /// </summary>
        public void SetVolumeObject()
        {
            if(Singleton<LightDataManager>.Instance.m_themeObjectList != null)
            {
                foreach (var temp in Singleton<LightDataManager>.Instance.m_themeObjectList)
                {
                    if (temp.activeSelf == true)
                    {
                        m_selectedVolume = temp.transform.Find("Volume").gameObject.GetComponent<Volume>();
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the profile only when _index is within m_volumeProfileList. For example, index 5
        /// with three profiles leaves the current profile in place instead of throwing.
        /// </summary>
        public void SetVolumeProfile(int _index)
        {

            for (int i = 0; i < m_volumeProfileList.Count; ++i)
            {
                if (i == _index)
                {
                    m_selectedVolume.profile = m_volumeProfileList[i];
                }
            }
        }

        /// <summary>
        /// 0 selects automatic histogram exposure and any other value selects fixed exposure. A
        /// profile without an Exposure override is left untouched.
        /// </summary>
        public void ChangeExposureMode(int i)
        {

            if (m_selectedVolume.profile.TryGet(out Exposure _exposureVariable))
            {
                if (i == 0)
                {
                    _exposureVariable.mode.Override(ExposureMode.AutomaticHistogram);
                }
                else
                {
                    _exposureVariable.mode.Override(ExposureMode.Fixed);
                }
            }
        }

        /// <summary>
        /// Writes the fixed exposure value only when the profile has an Exposure component.
        /// </summary>
        public void SetExposureValue(float _value)
        {

            if (m_selectedVolume.profile.TryGet(out Exposure _exposureVariable))
            {

                _exposureVariable.fixedExposure.value = _value;

            }
        }
    }
}
