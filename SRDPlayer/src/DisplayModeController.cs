/*
 * Switches the app between a plain PC presentation and the SRD display by swapping cameras, canvas
 * render modes, raycasters and input modules. One instance survives scene loads. On Start, or
 * whenever SwitchDisplayModeOnSceneLoad is called, it collects the scene's scale followers,
 * canvases and event systems, records in the SRD project settings whether to run without the
 * display, and applies the PC or SRD setup. PC setup then branches on pcMode into screen-space or
 * world-space canvases.
 */
using SRD.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Localization = UnityEngine.Localization;

public class DisplayModeController : MonoBehaviour
{
    public enum DisplayMode
    {
        PC,
        SRD
    }

    public enum PCMode
    {
        // World Space is generally used for Augmentation Mode, where we're
        // making a perspective-based PC version
        WORLDSPACE,
        // Screen Space is generally used for Non-Augmentation mode
        SCREENSPACE
    }

    public FileBrowserModule m_FileBrowserModule;

    /// <summary>
    /// Set before Start; it picks which setup runs and changes how ShowSrdBox and HideSrdBox
    /// behave.
    /// </summary>
    public DisplayMode currentDisplayMode;

    public Camera srdWatcherCamera;
    public Camera pcModeCamera;

    public MeshRenderer srdBox;
    public GameObject srdGameObjects;
    public bool showSrdBox;

    /// <summary>
    /// These arrays are overwritten with scene search results on every SwitchDisplayModeOnSceneLoad
    /// call, so values set in the inspector do not survive it.
    /// </summary>
    [SerializeField]
    SRDViewSpaceScaleFollower[] srdViewSpaceScaleFollowers;
    [SerializeField]
    Canvas[] canvases;
    [SerializeField]
    EventSystem[] eventSystems;
    public PCMode pcMode = PCMode.SCREENSPACE;

    private static DisplayModeController instance;

    public static DisplayModeController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // A later copy, such as one in a newly loaded scene, destroys its own game object so
            // only the first instance stays.
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        SwitchDisplayModeOnSceneLoad();
    }

    internal void SwitchDisplayModeOnSceneLoad()
    {
        // The true argument includes inactive objects, so hidden canvases and panels get the same
        // setup before they are first shown.
        srdViewSpaceScaleFollowers = FindObjectsOfType<SRD.Utils.SRDViewSpaceScaleFollower>(true);
        canvases = FindObjectsOfType<Canvas>(true);
        eventSystems = FindObjectsOfType<EventSystem>(true);

        if (currentDisplayMode == DisplayMode.PC)
        {
            SRDProjectSettings.LoadResourcesOrDefault().RunWithoutSRDisplay = true;
            SwitchToPCMode();
        }
        else
        {
            SRDProjectSettings.LoadResourcesOrDefault().RunWithoutSRDisplay = false;
            SwitchToSrdMode();
        }
    }

    private void SwitchToPCMode()
    {
        srdGameObjects.SetActive(false);
        pcModeCamera.gameObject.SetActive(true);

        foreach (Canvas canvas in canvases)
        {
            // A newly added GraphicRaycaster starts enabled, so both branches leave every canvas
            // with a working PC raycaster.
            if (canvas.gameObject.GetComponent<GraphicRaycaster>())
            {
                canvas.gameObject.GetComponent<GraphicRaycaster>().enabled = true;
            }
            else
            {
                canvas.gameObject.AddComponent<GraphicRaycaster>();
            }
        }

        if (pcMode == PCMode.SCREENSPACE)
        {
            SwitchToScreenSpace();
        }
        else
        {
            SwitchToWorldSpace();
        }
    }

    private void SwitchToSrdMode()
    {
        pcModeCamera.gameObject.SetActive(false);
        srdGameObjects.SetActive(true);

        pcModeCamera.transform.position = srdWatcherCamera.transform.position;
        pcModeCamera.transform.rotation = srdWatcherCamera.transform.rotation;

        // World Space is required for the SRD User Accounts view
        // to render Video.

        foreach (Canvas canvas in canvases)
        {
            // Disable PC raycasters.
            if (canvas.gameObject.GetComponent<GraphicRaycaster>())
            {
                canvas.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
            }

            // Only use the SRD raycasters.
            if (canvas.gameObject.GetComponent<SRDGraphicRaycaster>())
            {
                canvas.gameObject.GetComponent<SRDGraphicRaycaster>().enabled = true;
            }
            else
            {
                canvas.gameObject.AddComponent<SRDGraphicRaycaster>();
            }
                
            // Each canvas renders in world space against the watcher camera, with PC raycasters
            // off and SRD raycasters on, so UI hits come only through the SRD path.
            canvas.worldCamera = srdWatcherCamera;
            canvas.renderMode = RenderMode.WorldSpace;
        }

        // Input modules are swapped the same way: the standard module is disabled and the SRD
        // module is enabled or added.
        foreach (EventSystem eventSystem in eventSystems)
        {
            // Disable PC raycasting.
            if (eventSystem.GetComponent<StandaloneInputModule>())
            {
                eventSystem.GetComponent<StandaloneInputModule>().enabled = false;
            }

            // Enable SRD raycasting.
            if (eventSystem.GetComponent<SRDStandaloneInputModule>())
            {
                eventSystem.GetComponent<SRDStandaloneInputModule>().enabled = true;
            }else
            {
                eventSystem.gameObject.AddComponent<SRDStandaloneInputModule>();
            }
        }
    }

    private void SwitchToScreenSpace()
    {
        // Scale followers are switched off; canvases become overlays that scale with screen size,
        // and a CanvasScaler is added where none exists.
        foreach (SRDViewSpaceScaleFollower srdViewSpaceScaleFollower in srdViewSpaceScaleFollowers)
        {
            srdViewSpaceScaleFollower.enabled = false;
        }

        foreach (Canvas canvas in canvases)
        {
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            if(canvas.gameObject.GetComponent<CanvasScaler>())
            {
                canvas.gameObject.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            }else
            {
                canvas.gameObject.AddComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            }
        }
    }

    private void SwitchToWorldSpace()
    {
        // Canvases render in world space through the PC camera, and each event system gets an
        // enabled StandaloneInputModule.
        foreach (Canvas canvas in canvases)
        {
            canvas.renderMode = RenderMode.WorldSpace;
            canvas.worldCamera = pcModeCamera;
        }
        foreach (EventSystem eventSystem in eventSystems)
        {
            if (eventSystem.GetComponent<StandaloneInputModule>())
            {
                eventSystem.GetComponent<StandaloneInputModule>().enabled = true;
            }else
            {
                eventSystem.gameObject.AddComponent<StandaloneInputModule>();
            }
        }
    }
    /// <summary>
    /// In PC mode the SRD root is activated with all its direct children hidden, then the box's
    /// parent is reactivated, so the box's branch shows without the other SRD objects. In SRD mode
    /// only the renderer is enabled.
    /// </summary>
    public void ShowSrdBox()
    {
        if (currentDisplayMode == DisplayMode.PC)
        {
            srdGameObjects.SetActive(true);
            foreach (Transform child in srdGameObjects.transform)
            {
                child.gameObject.SetActive(false);
            }
            srdBox.transform.parent.gameObject.SetActive(true);
        }
        srdBox.enabled = true;
    }

    /// <summary>
    /// In PC mode the direct children are reactivated and then the root is deactivated, which
    /// leaves them active under a hidden root.
    /// </summary>
    public void HideSrdBox()
    {
        if (currentDisplayMode == DisplayMode.PC)
        {
            foreach (Transform child in srdGameObjects.transform)
            {
                child.gameObject.SetActive(true);
            }
            srdGameObjects.SetActive(false);
        }
        srdBox.enabled = false;
    }
}
