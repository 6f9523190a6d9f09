/*
 * Each frame enables this object's MeshCollider only while the assigned menu is active; with no
 * menu set, the collider is left unchanged.
 */
using UnityEngine;

public class RaycastColliderCategory : MonoBehaviour
{
    public MenuCategory m_MenuCategory;
    private MeshCollider _collider;
    public Menu menu;
    void Start()
    {
        _collider = GetComponent<MeshCollider>();
    }

    void Update()
    {
        if (menu)
        {
            if (menu.Active)
            {
                _collider.enabled = true;
            }
            else
            {
                _collider.enabled = false;
            }
        }
    }
}
