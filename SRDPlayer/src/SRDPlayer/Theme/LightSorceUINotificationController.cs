/*
 * Selects a light by this object's name by storing that name on LightDataManager and then
 * resolving the matching light and index.
 */
using UnityEngine;

namespace SRDPlayer.Theme
{
    public class LightSorceUINotificationController : MonoBehaviour
    {
        public void SetSelectedLightManagerName()
        {
            Singleton<LightDataManager>.Instance.m_selectedLightManagerName = transform.name;
            Singleton<LightDataManager>.Instance.SetSelectedLightObject();

        }
    }
}
