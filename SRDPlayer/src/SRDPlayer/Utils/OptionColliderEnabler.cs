/*
 * Enables the colliders under this object only while the active menu category equals the
 * configured m_menu, rechecking every frame.
 */
using UnityEngine;

namespace SRDPlayer.Utils
{
    /// <summary>
    /// Description:
    /// To be reused everywhere.
    /// </summary>
    public class OptionColliderEnabler : MonoBehaviour
    {
        [SerializeField]
        private MenuCategory m_menu;
        private Collider[] m_colliders;
        private MenuCategory m_activeMenu { get { return MenuController.Instance.ActiveMenuCategory; } }

        private void Start()
        {
            // Passing true also collects colliders on inactive children, but colliders added after
            // Start are never tracked.
            m_colliders = GetComponentsInChildren<Collider>(true);
        }

        private void Update()
        {
            foreach(Collider c in m_colliders)
            {
                c.enabled = m_activeMenu == m_menu;
            }
        }
    }
}
