/*
 * Tracks the category chosen in the edit panel's dropdown and writes it to the current layout
 * element. OnMenuActivated loads the element's category into SelectedCategory and into the
 * dropdown. The dropdown's events keep SelectedCategory current, and ChangeCategory applies it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class EditCategoryPanel : Singleton<EditCategoryPanel>
{
    [SerializeField] private CategoryDropdown editPanelCategoryDropdown;

    public Category SelectedCategory;

    private void OnEnable() 
    {
        editPanelCategoryDropdown.OnDefaultValueEvent += SetCategory;
        editPanelCategoryDropdown.OnValueChangeEvent += SetCategory;
    }

    private void OnDisable() 
    {
        editPanelCategoryDropdown.OnDefaultValueEvent -= SetCategory;
        editPanelCategoryDropdown.OnValueChangeEvent -= SetCategory;
    }

    public void OnMenuActivated()
    {
        LayoutDataTuple selectedData;
        // When both the add-model and create-diorama flags are set, the element is the last one in
        // the list. Otherwise it is the element at the current cell index.
        if (MenuController.Instance.flag_AddModel && Diorama_UI.Instance.flag_Agree_CreateDiorama)
        {
            selectedData = LayoutDataHandler.Instance.elements[LayoutDataHandler.Instance.ElementCount - 1];
        }
        else
        {
            selectedData = LayoutDataHandler.Instance.elements[(int)LayoutHandler.Instance.LayoutData.currentCellIndex];
            Debug.LogWarning("LOVELOVELOVE::" + selectedData.gridIndex);
        }
        // The checks run in order and later matches overwrite earlier ones. If none matches,
        // SelectedCategory keeps its previous value.
        if(selectedData.isPrefab && selectedData.prefabData)
        {
            SelectedCategory = selectedData.prefabData.Category;
        }

        // prepare for new import file scenario
        if(!selectedData.isPrefab && selectedData.m_DummyThumbnailHandler)
        {
            SelectedCategory = selectedData.m_DummyThumbnailHandler.m_FileImportSaveData.category;
        }

        if(!selectedData.isPrefab && selectedData.externalHandler)
        {
            SelectedCategory = selectedData.externalHandler.ModelReference.Category;
        }

        // CategoryIndexMap must contain SelectedCategory. A changed index raises the dropdown's
        // change event, which can come back through SetCategory.
        editPanelCategoryDropdown.GetComponent<TMP_Dropdown>().value = CategoryHelper.CategoryIndexMap[SelectedCategory];
    }

    public void ChangeCategory()
    {
        LayoutDataHandler.Instance.SetCategoryOfCurrentElement(SelectedCategory);
    }

    private void SetCategory(int index, Category category)
    {
        SelectedCategory = category;
    }
}
