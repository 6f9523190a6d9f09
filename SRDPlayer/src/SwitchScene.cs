/*
 * Holds inspector references to the explore and single-view menus and their faders. It also
 * exposes two static callbacks for when the grid scene and the viewer scene load.
 */
using System.Collections;
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwitchScene : Singleton<SwitchScene>
{
    public Menu m_ExploreMenu;
    public Menu m_SingleViewMenu;

    public nUtil.fadersScript m_ExploreLight;
    public nUtil.fadersScript m_SingleLight;

    public static System.Action OnGridSceneLoaded;
    public static System.Action OnViewerSceneLoaded;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Only waits half a second of scaled time, so a caller yielding on it is delayed by that much.
    /// </summary>
    public IEnumerator LoadModelView()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
