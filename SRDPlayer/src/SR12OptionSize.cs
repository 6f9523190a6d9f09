/*
 * Moves, rotates and scales this object to one of eight inspector presets, chosen by display type
 * and menu state. Sizecheck does nothing unless MenuController's active category equals
 * m_MenuCategory. For SINGLEVIEWOPTIONSMENU it defers to SizecheckforSingleMulti; otherwise it
 * applies the plain SR1 or SR2 preset. Nothing in this class calls Sizecheck, so the layout
 * changes only when another component calls it.
 */
using UnityEngine;

public class SR12OptionSize : MonoBehaviour
{
    /// <summary>
    /// One preset, applied as local position, local rotation and local scale.
    /// </summary>
    [System.Serializable]
    public class TransformData
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }

    public MenuCategory m_MenuCategory;
    public TransformData SR2Pos;
    public TransformData SR1Pos;
    public TransformData SR2Single;
    public TransformData SR1Single;
    public TransformData SR2Multi;
    public TransformData SR1Multi;
    public TransformData SR2MultiEdit;
    public TransformData SR1MultiEdit;
    public bool SR12Flg;
    void Start()
    {
        // True only for an SR1 display; every other type uses the SR2 presets.
        SR12Flg = Controls.SRTypeCheck() == Controls.SRDType.SR1;
    }
    public void Sizecheck()
    {
        // Re-read on each call, so a change of display type is picked up the next time Sizecheck
        // runs.
        SR12Flg = Controls.SRTypeCheck() == Controls.SRDType.SR1;
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == m_MenuCategory)
        {
            if (m_MenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
            {
                SizecheckforSingleMulti();
            }
            else
            {
                if (SR12Flg)
                {
                    transform.localPosition = SR1Pos.position;
                    transform.localRotation = SR1Pos.rotation;
                    transform.localScale    = SR1Pos.scale;
                }
                else
                {
                    transform.localPosition = SR2Pos.position;
                    transform.localRotation = SR2Pos.rotation;
                    transform.localScale    = SR2Pos.scale;
                }
            }
        }
    }

    public void SizecheckforSingleMulti()
    {
        // Edit mode takes priority over diorama mode, which takes priority over the single preset.
        // Called directly, this skips Sizecheck's category check and uses SR12Flg from the last
        // Start or Sizecheck.
        if (SR12Flg)
        {
            if (Singleton<MenuController>.Instance.flag_EditDiorama)
            {
                transform.localPosition = SR1MultiEdit.position;
                transform.localRotation = SR1MultiEdit.rotation;
                transform.localScale    = SR1MultiEdit.scale;
            }
            else if (Singleton<MenuController>.Instance.check_DioramaMode())
            {
                transform.localPosition = SR1Multi.position;
                transform.localRotation = SR1Multi.rotation;
                transform.localScale    = SR1Multi.scale;
            }
            else
            {
                transform.localPosition = SR1Single.position;
                transform.localRotation = SR1Single.rotation;
                transform.localScale    = SR1Single.scale;
            }
        }
        else
        {
            if (Singleton<MenuController>.Instance.flag_EditDiorama)
            {
                transform.localPosition = SR2MultiEdit.position;
                transform.localRotation = SR2MultiEdit.rotation;
                transform.localScale    = SR2MultiEdit.scale;
            }
            else if (Singleton<MenuController>.Instance.check_DioramaMode())
            {
                transform.localPosition = SR2Multi.position;
                transform.localRotation = SR2Multi.rotation;
                transform.localScale    = SR2Multi.scale;
            }
            else
            {
                transform.localPosition = SR2Single.position;
                transform.localRotation = SR2Single.rotation;
                transform.localScale    = SR2Single.scale;
            }
        }
    }
}
