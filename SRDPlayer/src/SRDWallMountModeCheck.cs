/*
 * Each frame, snaps this object to a transform preset chosen by the SRDManager's wall-mount mode
 * and by whether MenuController's scene is EXPLORE or DEMOCREATION. Update can run three
 * independent paths. Positioncheck sets world position, Euler rotation and local scale from nine
 * inspector vectors, while SRDMPositioncheck and OnlyPositioncheck set only a fixed X rotation.
 * SRDM and menuController must be set in the inspector or by SRDInspectoradd before the first
 * Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SRD.Core;
using DG.Tweening;

public class SRDWallMountModeCheck : MonoBehaviour
{
    //Position,Rotation,Scaleをここで管理して使い分けできるようにする
    [Header("WMM_Transform")]
    [SerializeField] private Vector3 NormalPos;
    [SerializeField] private Vector3 NormalRol;
    [SerializeField] private Vector3 NormalScl;

    /// <summary>
    /// Wall-mount preset for scenes other than EXPLORE and DEMOCREATION. The Normal trio is used
    /// whenever wall-mount mode is off.
    /// </summary>
    [SerializeField] private Vector3 WMMPos;
    [SerializeField] private Vector3 WMMRol;
    [SerializeField] private Vector3 WMMScl;

    /// <summary>
    /// Wall-mount preset for the EXPLORE and DEMOCREATION scenes.
    /// </summary>
    [SerializeField] private Vector3 WMMExplorePos;
    [SerializeField] private Vector3 WMMExploreRol;
    [SerializeField] private Vector3 WMMExploreScl;
    /// <summary>
    /// Routes Positioncheck through the RectTransform cached in Start, so it must be set before
    /// Start runs.
    /// </summary>
    [SerializeField] private bool RectTransEnable = false;

    /// <summary>
    /// When false, Update runs Positioncheck every frame; when true, that path is skipped.
    /// </summary>
    [SerializeField] private bool UpdateTransformEnable = false;

    /// <summary>
    /// Enables the per-frame X rotation of 330 or 315 degrees in wall-mount mode, and 0 otherwise.
    /// </summary>
    [SerializeField] private bool OnlySRDMFrow = false;
    /// <summary>
    /// Enables the per-frame X rotation of 15 degrees in wall-mount mode in EXPLORE or
    /// DEMOCREATION, and 0 otherwise.
    /// </summary>
    [SerializeField] private bool OnlyFrow = false;
    private RectTransform GetRectTransform;
    [SerializeField] private SRD.Core.SRDManager SRDM;
    [SerializeField] private MenuController menuController;
    private void Start()
    {
        if (RectTransEnable)
        {
            GetRectTransform = this.GetComponent<RectTransform>();
        }
    }
    private void Update()
    {
        if (!UpdateTransformEnable)
        {
            if (menuController.ActiveScene == ActiveScene.EXPLORE || menuController.ActiveScene == ActiveScene.DEMOCREATION)
            {
                Positioncheck(true);
            }
            else
            {
                Positioncheck(false);
            }
        }
        // Runs after Positioncheck in the same frame, so when both are enabled its rotation
        // replaces the preset's.
        if (OnlySRDMFrow)
        {
            if (menuController.ActiveScene == ActiveScene.EXPLORE || menuController.ActiveScene == ActiveScene.DEMOCREATION)
            {
                SRDMPositioncheck(true);
            }
            else
            {
                SRDMPositioncheck(false);
            }
        }
        if (OnlyFrow)
        {
            if (menuController.ActiveScene == ActiveScene.EXPLORE || menuController.ActiveScene == ActiveScene.DEMOCREATION)
            {
                OnlyPositioncheck(true);
            }
            else
            {
                OnlyPositioncheck(false);
            }
        }
    }
    public void Positioncheck(bool Exploreflg)
    {
        if (SRDM.IsWallmountMode)
        {
            if (RectTransEnable)
            {
                if (Exploreflg)
                {
                    // Writes only when a value differs, and Unity's Vector3 != allows a tiny
                    // tolerance. eulerAngles reads back in the 0 to 360 range, so a rotation
                    // preset entered as (-30, 0, 0) reads as (330, 0, 0). It never matches and is
                    // written again every frame.
                    if (GetRectTransform.position != WMMExplorePos || GetRectTransform.eulerAngles != WMMExploreRol || GetRectTransform.localScale != WMMExploreScl)
                    {
                        GetRectTransform.position = WMMExplorePos;
                        GetRectTransform.eulerAngles = WMMExploreRol;
                        GetRectTransform.localScale = WMMExploreScl;
                    }
                }
                else
                {
                    if (GetRectTransform.position != WMMPos || GetRectTransform.eulerAngles != WMMRol || GetRectTransform.localScale != WMMScl)
                    {
                        GetRectTransform.position = WMMPos;
                        GetRectTransform.eulerAngles = WMMRol;
                        GetRectTransform.localScale = WMMScl;
                    }
                }
            }
            else
            {
                if (Exploreflg)
                {
                    if (transform.position != WMMExplorePos || transform.eulerAngles != WMMExploreRol || transform.localScale != WMMExploreScl)
                    {
                        transform.position = WMMExplorePos;
                        transform.eulerAngles = WMMExploreRol;
                        transform.localScale = WMMExploreScl;
                    }
                }
                else
                {
                    if (transform.position != WMMPos || transform.eulerAngles != WMMRol || transform.localScale != WMMScl)
                    {
                        transform.position = WMMPos;
                        transform.eulerAngles = WMMRol;
                        transform.localScale = WMMScl;
                    }
                }
            }
        }
        else
        {
            if (RectTransEnable)
            {
                // Outside wall-mount mode, the Normal preset applies in every scene.
                if (GetRectTransform.position != NormalPos || GetRectTransform.eulerAngles != NormalRol || GetRectTransform.localScale != NormalScl)
                {
                    GetRectTransform.position = NormalPos;
                    GetRectTransform.eulerAngles = NormalRol;
                    GetRectTransform.localScale = NormalScl;
                }
            }
            else
            {
                if (transform.position != NormalPos || transform.eulerAngles != NormalRol || transform.localScale != NormalScl)
                {
                    transform.position = NormalPos;
                    transform.eulerAngles = NormalRol;
                    transform.localScale = NormalScl;
                }
            }
        }
    }
    public void SRDMPositioncheck(bool Exploreflg)
    {
        if (SRDM.IsWallmountMode)
        {
            if (Exploreflg)
            {
                // Both arms of the conditional assign eulerAngles: 330 when the current value
                // differs, otherwise the value just read. 330 degrees here is the same tilt as
                // -30.
                transform.eulerAngles = transform.eulerAngles != new Vector3(330, 0, 0) ? new Vector3(330, 0, 0) : transform.eulerAngles;
            }
            else
            {
                transform.eulerAngles = transform.eulerAngles != new Vector3(315, 0, 0) ? new Vector3(315, 0, 0) : transform.eulerAngles;
            }
        }
        else
        {
            transform.eulerAngles = transform.eulerAngles != new Vector3(0, 0, 0) ? new Vector3(0, 0, 0) : transform.eulerAngles;
        }
    }
    public void OnlyPositioncheck(bool Exploreflg)
    {
        if (SRDM.IsWallmountMode)
        {
            if (Exploreflg)
            {
                transform.eulerAngles = transform.eulerAngles != new Vector3(15, 0, 0) ? new Vector3(15, 0, 0) : transform.eulerAngles;
            }
            else
            {
                transform.eulerAngles = transform.eulerAngles != new Vector3(0, 0, 0) ? new Vector3(0, 0, 0) : transform.eulerAngles;
            }
        }
        else
        {
            transform.eulerAngles = transform.eulerAngles != new Vector3(0, 0, 0) ? new Vector3(0, 0, 0) : transform.eulerAngles;
        }
    }

    public bool ReturnWMMEnable()
    {
        return SRDM.IsWallmountMode;
    }


    public void SRDInspectoradd()
    {
        // Looks up objects by exact name. GameObject.Find returns only active objects, and null
        // when none matches, so a missing object makes GetComponent throw a
        // NullReferenceException.
        SRDM = GameObject.Find("SRDisplayManager").GetComponent<SRDManager>();
        menuController = GameObject.Find("MenuController").GetComponent<MenuController>();
    }
}
