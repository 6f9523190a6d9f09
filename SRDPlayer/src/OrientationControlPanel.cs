/*
 * Connects the forward-axis and up-axis dropdowns to the orientation controller. A changed index
 * sets the controller's axis and asks it to recompute the combinations. The controller's
 * orientation-changed event then rebuilds the options and selections of both dropdowns. Buttons
 * pass preview, apply and revert on to the controller. The panel also records the model's local
 * rotation when opened from the single-view options menu.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class OrientationControlPanel : Singleton<OrientationControlPanel>
{
    [SerializeField] private TMP_Dropdown forwardAxisDropdown;
    [SerializeField] private TMP_Dropdown upAxisDropwdown;

    private List<string> forwardDropdownStrings = new List<string>();
    private List<string> upDropdownStrings = new List<string>();

    private Menu menu;

    private Quaternion localRotationOnEnteringThisMenu;

    private void Awake() 
    {
        // Subscriptions are made in Awake and released in OnDestroy, so the panel keeps receiving
        // orientation updates while inactive. The parent search includes inactive objects.
        menu = GetComponentInParent<Menu>(true);
        if (menu)
        {
            menu.m_OnActivateEvent.AddListener(MenuActivated);
        }
        ModelOrientationController.OnOrientationChangedEvent += OnValuesUpdated;
    }

    private void OnDestroy() 
    {
        if(menu)
        {
            menu.m_OnActivateEvent.RemoveListener(MenuActivated);
        }
        ModelOrientationController.OnOrientationChangedEvent -= OnValuesUpdated;
    }

    private void MenuActivated()
    {
        if(MenuController.Instance.LastMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
        {
            localRotationOnEnteringThisMenu = ModelOrientationHandler.Instance.transform.localRotation;
        }
    }

    public void OnForwardAxisChange(int index)
    {
        // Selecting the entry that already matches the current axis does nothing. If the
        // dropdown's change event calls this method, the guard also absorbs the value writes made
        // in OnValuesUpdated.
        if (index == ModelOrientationController.Instance.ForwardValues.IndexOf(ModelOrientationController.Instance.ForwardAxis))
            return;

        ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ForwardValues[index];
        ModelOrientationController.Instance.UpdateOrientationCombinations();
    }

    public void OnUpAxisChange(int index)
    {
        if (index == ModelOrientationController.Instance.UpValues.IndexOf(ModelOrientationController.Instance.UpAxis))  
            return;

        ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.UpValues[index];
        ModelOrientationController.Instance.UpdateOrientationCombinations(); 
    }

    private void OnValuesUpdated(AxisOrientation forwardAxis, AxisOrientation upAxis, List<AxisOrientation> forwardValues, List<AxisOrientation> upValues)
    {
        // Both option lists are rebuilt from the controller's currently allowed values. Each
        // selection is then set to the current axis's position in its list. OrientationStringMap
        // must hold every value.
        forwardDropdownStrings.Clear();
        upDropdownStrings.Clear();

        forwardAxisDropdown.ClearOptions();
        upAxisDropwdown.ClearOptions();

        forwardValues.ForEach(x => forwardDropdownStrings.Add(OrientationHelpers.OrientationStringMap[x]));
        upValues.ForEach(x => upDropdownStrings.Add(OrientationHelpers.OrientationStringMap[x]));

        forwardAxisDropdown.AddOptions(forwardDropdownStrings);
        upAxisDropwdown.AddOptions(upDropdownStrings);

        forwardAxisDropdown.value = forwardValues.IndexOf(forwardAxis);
        upAxisDropwdown.value = upValues.IndexOf(upAxis);
    }

    /// <summary>
    /// Runs the same preview as OrientationChange, then moves to the preview menu.
    /// </summary>
    public void PreviewOrientationChange()
    {
        ModelOrientationController.Instance.PreviewOrientationValues();
        MenuController.Instance.GoToAdjustOrientationPreviewMenu();
    }

    public void OrientationChange()
    {
        ModelOrientationController.Instance.PreviewOrientationValues();
    }

    public void ApplyOrientationChange()
    {
        ModelOrientationController.Instance.ApplyOrientationValues();
    }

    public void RevertOrientationChange()
    {
        ModelOrientationController.Instance.RevertOrientationValues();
    }
}
