/*
 * Builds a Category bit mask from the category toggles and filters the content list by it,
 * restoring the full list when the mask is empty. After a sample re-import it enters a state in
 * which Filter and Clear do nothing with an empty mask, until a category is selected again.
 */
using System.Collections.Generic;
using UnityEngine;

public class FilterControlPanel : MonoBehaviour
{
    [SerializeField] private List<CategoryToggle> toggles;

    private Category categoryMask;

    private bool mInReImportState = false;

    private void OnEnable() 
    {
        CategoryToggle.OnAnyDefaultValueEvent += SetCategoryMask;
        CategoryToggle.OnAnyValueChangeEvent += SetCategoryMask;
        LayoutDataHandler.OnReImportSampleAssets += ReImportSampleAssets;
    }

    private void OnDisable() 
    {
        CategoryToggle.OnAnyDefaultValueEvent -= SetCategoryMask;
        CategoryToggle.OnAnyValueChangeEvent -= SetCategoryMask;
        LayoutDataHandler.OnReImportSampleAssets -= ReImportSampleAssets;
    }

    private void SetCategoryMask(CategoryToggle component, Category category, bool isToggledOn)
    {
        // Uses the toggle's current isOn rather than the passed flag. Turning a category on adds
        // its bit and turning it off removes it: mask 0101 with category 0100 turned off becomes
        // 0001.
        if (component.toggle.isOn) 
        {
            categoryMask |= category;
        }
        else 
        {
            categoryMask &= ~category;
        }
    }

    public void Filter()
    {
        // A non-empty mask always leaves the re-import state, so only empty-mask calls are
        // skipped.
        if(categoryMask != Category.None)
        {
            mInReImportState = false;
        }
  
        if(mInReImportState)
        {
            return;
        }

        if(categoryMask == Category.None)
        {
            // With no category selected, the full list is restored and, when diorama thumbnails
            // are hidden, filtered by diorama again.
            ContentManager.RestoreUIList();

            if(Singleton<MenuController>.Instance.flag_HideDiroramaThumb)
            {
                ContentManager.FilterByDiorama();
            }
        }
        else
        {
            ContentManager.FilterByCategory(categoryMask);
        }
    }

    public void Clear()
    {
        if(mInReImportState)
        {
            return;
        }

        toggles.ForEach(x=>x.toggle.isOn = false);
        ContentManager.RestoreUIList();

        if(Singleton<MenuController>.Instance.flag_HideDiroramaThumb)
        {
            ContentManager.FilterByDiorama();
        }
    }

    private void ReImportSampleAssets()
    {
        categoryMask = Category.None;
        toggles.ForEach(x=>x.toggle.isOn = false);
        ContentManager.RestoreUIList();

        if(Singleton<MenuController>.Instance.flag_HideDiroramaThumb)
        {
            ContentManager.FilterByDiorama();
        }

        mInReImportState = true;
    }
}
