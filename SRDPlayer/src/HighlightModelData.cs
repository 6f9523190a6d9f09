/*
 * Keeps the displayName label showing the name of the layout element that is currently selected.
 * In Start it subscribes to LayoutHandler's eight navigation events and to LayoutDataHandler's
 * start and rearrange events, then runs OnGridSort(0) once to set the initial selection. A refused
 * navigation also triggers spotLight.pop(). Each frame, Update hides or shows the renderers and
 * canvases of the configured objects according to the active menu category.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HighlightModelData : Singleton<HighlightModelData>
{

    public Text displayName;

    public lightPopScript spotLight;

    [SerializeField] GameObject[] objectsToHideWhenNotInFocus;
    private void Start()
    {
        LayoutHandler.OnValidDownNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidLeftNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidRightNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidUpNavigationOperationEvent += OnValidInput;

        LayoutHandler.OnInvalidDownNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidLeftNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidRightNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidUpNavigationOperationEvent += OnInvalidInput;
        LayoutDataHandler.OnStartEvent += OnStartValidInput;
        LayoutDataHandler.OnGridRearrangeEvent += OnGridSort;

        OnGridSort(0);
    }
    private void Update()
    {
        // Only the HOME and DEMOCREATION menus count as visible. Renderers and canvases are
        // toggled rather than whole GameObjects, so their scripts keep running while they are
        // hidden.
        var isVisible = Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.HOME || Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOCREATION;
        foreach (var gameObj in objectsToHideWhenNotInFocus)
        {
            foreach (var renderer in gameObj.GetComponentsInChildren<Renderer>())
            {
                renderer.enabled = isVisible;
            }

            foreach (var g in gameObj.GetComponentsInChildren<Canvas>())
            {
                g.enabled = isVisible;
            }
        }
    }


    /// <summary>
    /// The index serves only as a guard: an empty layout or an index of −1 leaves the label
    /// untouched. The shown name always comes from LayoutDataHandler.CurrentName(), not from the
    /// index.
    /// </summary>
    public void OnValidInput(int index)
    {
        if (Singleton<LayoutDataHandler>.Instance.ElementCount == 0)
        {
            return;
        }

        if (index == -1)
        {
            return;
        }
        displayName.text = Singleton<LayoutDataHandler>.Instance.CurrentName();
        displayName.GetComponent<TextAnimation>().ResetTextPlacement();
    }
    /// <summary>
    /// Same guards and refresh as OnValidInput, plus the spotlight pop that marks a refused move.
    /// </summary>
    void OnInvalidInput(int index)
    {
        if (Singleton<LayoutDataHandler>.Instance.ElementCount == 0)
        {
            return;
        }

        if (index == -1)
        {
            return;
        }

        displayName.GetComponent<TextAnimation>().ResetTextPlacement();
        displayName.text = Singleton<LayoutDataHandler>.Instance.CurrentName();
        spotLight.pop();
    }

    private void OnStartValidInput(int index)
    {
        displayName.text = Singleton<LayoutDataHandler>.Instance.CurrentName();
    }


    /// <summary>
    /// An empty layout or an index of −1 clears the label. Otherwise the selection is reset to cell
    /// 0 and the highlight is moved before the name is read, so the label shows the first element
    /// of the new order.
    /// </summary>
    void OnGridSort(int index)
    {
        if (Singleton<LayoutDataHandler>.Instance.ElementCount == 0)
        {
            displayName.text = "";
            return;
        }
        if (index == -1)
        {
            displayName.text = "";
            return;
        }

        Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = 0;
        Singleton<LayoutHandler>.Instance.UpdateHighlightPosition((int)LayoutHandler.LayoutType.ORDER, 5);
        displayName.text = Singleton<LayoutDataHandler>.Instance.CurrentName();
        displayName.GetComponent<TextAnimation>().ResetTextPlacement();
    }

    /// <summary>
    /// Takes the name straight from elements[index] without changing currentCellIndex. A prefab
    /// entry wins first, then an external handler, and otherwise the dummy thumbnail handler's
    /// saved import data is used.
    /// </summary>
    public void ManualOverride(int index)
    {
        LayoutDataTuple layoutData = Singleton<LayoutDataHandler>.Instance.elements[index];
        string name;
        if (layoutData.isPrefab)
        {
            name = layoutData.prefabData.ModelName;
        }
        else if (layoutData.externalHandler != null)
        {
            name = layoutData.externalHandler.ModelReference.ModelName;
        }else
        { name = layoutData.m_DummyThumbnailHandler.m_FileImportSaveData.modelName; }
        displayName.text = name;
        displayName.GetComponent<TextAnimation>().ResetTextPlacement();
    }
}
