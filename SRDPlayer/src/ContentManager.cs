using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Provides a collection of delegate methods and events designed to streamline the process of content generation and 
/// other functionalities.
/// </summary>
public static class ContentManager
{
    // Delegate call in Start method.
    public static Action<LayoutDataTuple> RegisterGridDataDelegate;

    // Invoked from AddDictionaryEntry method.
    public static Action<ContentHandleDescriptor> OnModelAddEvent;

    // Invoked from various sorting method at end.
    public static Action<List<ContentHandleDescriptor>> OnSortEvent;

    // Invoked from SortByCategory method.
    public static Action<List<ContentHandleDescriptor>> OnSortCategoryEvent;

    // Invokded from SortByNameAscending method.
    public static Action<List<ContentHandleDescriptor>> OnSortNameAscendingEvent;

    // Invoked from SortByNameDescending method.
    public static Action<List<ContentHandleDescriptor>> OnSortNameDescendingEvent;

    // Invoked from SortByExtension method.
    public static Action<List<ContentHandleDescriptor>> OnSortExtensionEvent;

    // Invoked from SortByDateModifiedAscending method.
    public static Action<List<ContentHandleDescriptor>> OnSortFileLastModifiedAscendingEvent;

    // Invoked from SortByFileSizeAscending method.
    public static Action<List<ContentHandleDescriptor>> OnSortFileSizeAscendingEvent;

    // Invoked from SortByDateModifiedDescending method.
    public static Action<List<ContentHandleDescriptor>> OnSortFileLastModifiedDescendingEvent;

    // Invoked from SortByFileSizeDescending method.
    public static Action<List<ContentHandleDescriptor>> OnSortFileSizeDescendingEvent;

    // Invoked from method RestoreUI.
    public static Action<List<ContentHandleDescriptor>> OnRestoreUIListEvent;

    // Invoked from the filter methods.
    public static Action<List<ContentHandleDescriptor>> OnFilterEvent;

    /// <summary>
    /// Invoked from method FilterByCategory. FilterByCategory raises OnFilterEvent instead, and
    /// this event is never raised here.
    /// </summary>
    public static Action<List<ContentHandleDescriptor>> OnFilterCategoryEvent;
    
    // Invoked from method FilterByExtension.
    public static Action<List<ContentHandleDescriptor>> OnFilterExtensionEvent;

    // Invoked from method SearchByKeyword.
    public static Action<List<ContentHandleDescriptor>> OnSearchEvent;

    // Invoked from method DeleteModelFromExploreMenu.
    public static Action<List<ContentHandleDescriptor>, ContentHandleDescriptor> OnDeleteFromExploreMenuEvent;

    // Invoked from method DeleteModelFromSingleViewMenu.
    public static Action<List<ContentHandleDescriptor>, ContentHandleDescriptor> OnDeleteFromSingleViewMenuEvent;

    // Invoked from method DeletePrefabForImportingSampleAssets.
    public static Action<List<ContentHandleDescriptor>, List<ContentHandleDescriptor>> OnDeleteToImportSampleAsset;

    // Invoked from method HidePefab
    public static Action<List<ContentHandleDescriptor>, ContentHandleDescriptor> OnHidePrefabEvent;

    /// <summary>
    /// No method in this class raises this event; HidePefab raises only OnHidePrefabEvent.
    /// </summary>
    public static Action<List<ContentHandleDescriptor>, ContentHandleDescriptor> OnShowPrefabEvent;

    // Clone of elements from which all operation are based.
    private static List<ContentHandleDescriptor> baseSnapshot = new List<ContentHandleDescriptor>();

    // The list on which all filter and sorting operation are based.
    private static List<ContentHandleDescriptor> operationalList = new List<ContentHandleDescriptor>();

    /// <summary>
    /// The static constructor runs before the first use of any member, so invoking
    /// RegisterGridDataDelegate always reaches AddDictionaryEntry without any explicit setup.
    /// </summary>
    static ContentManager() { RegisterGridDataDelegate += AddDictionaryEntry; }

    /// <summary>
    /// It adds dictionary entry of type <c>LayoutData</c> and <c>LayoutDataTuple</c> to the
    /// baseDataSnapshot and operationalList.
    /// </summary>
    /// <param name="tuple">It contains the prefab scriptable data and object type of which the
    /// disklods is instance of.</param>
    private static void AddDictionaryEntry(LayoutDataTuple tuple)
    {
        // The same descriptor instance goes into both lists, so later Remove calls on either list
        // match it by reference.
        ContentHandleDescriptor layoutData = new ContentHandleDescriptor()
        {
            dataTuple = tuple,

            isPrefab = tuple.isPrefab,

            isDiorama = tuple.isDiorama
        };

        // Prefab fields are filled first. The externalHandler and dummy-thumbnail branches below
        // may overwrite them, so their order decides which source wins.
        if (tuple.isPrefab)
        {
            layoutData.modelName = tuple.prefabData.ModelName;

            // The prefab data keeps the time as a long from DateTime.ToBinary, and FromBinary
            // turns it back into a DateTime.
            layoutData.lastModifiedTime = DateTime.FromBinary(tuple.prefabData.LastModifiedTimeBinary);

            layoutData.fileSize = tuple.prefabData.FileSize;

            layoutData.extension = tuple.prefabData.Extension;
        }

        // For a prefab this branch writes the same prefab values again. Only a non-prefab takes
        // its values from ModelReference.
        if (tuple.externalHandler)
        {
            layoutData.modelName = !tuple.isPrefab
                                            ? tuple.externalHandler.ModelReference.ModelName
                                            : tuple.prefabData.ModelName;

            layoutData.lastModifiedTime = !tuple.isPrefab
                                            ? tuple.externalHandler.ModelReference.LastModifiedTime
                                            : DateTime.FromBinary(tuple.prefabData.LastModifiedTimeBinary);

            layoutData.fileSize = !tuple.isPrefab
                                            ? tuple.externalHandler.ModelReference.FileSize
                                            : tuple.prefabData.FileSize;

            layoutData.extension = !tuple.isPrefab 
                                            ? tuple.externalHandler.ModelReference.Extension 
                                            : tuple.prefabData.Extension;
        }

        if(!tuple.isPrefab && tuple.m_DummyThumbnailHandler)
        {
            layoutData.modelName = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName;

            layoutData.lastModifiedTime = DateTime.FromBinary(tuple.m_DummyThumbnailHandler.m_FileImportSaveData.lastModifiedTimeBinary);

            layoutData.fileSize = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.fileSize;

            layoutData.extension = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.extension;
        }

        // AddAndGet returns the added descriptor, so one object is appended to both the snapshot
        // and the working list.
        operationalList.Add(baseSnapshot.AddAndGet(layoutData));

        OnModelAddEvent?.Invoke(layoutData);
    }

    /// <summary>
    /// Simple keyword search logic.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="keyword"></param>
    /// <returns>returns <b>true</b> on no match and <b>false</b> on data match.</returns>
    private static bool KeywordSearchLogic(string data, string keyword)
    {
        // Escape makes the keyword match literally, so "a.b" matches only "a.b". An empty keyword
        // matches every name, so nothing is removed. The inverted result is meant for RemoveAll,
        // which drops non-matches.
        return !Regex.IsMatch(data, Regex.Escape(keyword), RegexOptions.IgnoreCase, TimeSpan.FromSeconds(100));
    }
    
    /// <summary>
    /// This method is called to show all the alive layouts data.
    /// </summary>
    private static void ResetListToOriginalSnapshot()
    {
        // Clear and re-add keep the same list object, unlike the sort methods, which replace
        // operationalList with a new list.
        operationalList.Clear();

        baseSnapshot.ForEach(o => operationalList.Add(o));
    }

    /// <summary>
    /// Sorts the list using <b>c#</b> sorting method based on <b>category</b> of prefab and current
    /// active list.
    /// </summary>
    public static void SortByCategory()
    {
        // OrderBy is a stable sort, so entries in the same category keep their previous relative
        // order. A non-prefab with no externalHandler takes its category from the dummy thumbnail data.
        operationalList = operationalList.OrderBy(o =>
                o.isPrefab
                    ? o.dataTuple.prefabData.Category
                    : o.dataTuple.externalHandler
                        ? o.dataTuple.externalHandler.ModelReference.Category
                        : o.dataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.category)
            .ToList();

        // OnSortEvent is raised before the specific sort event, so general subscribers always see
        // the new order first.
        OnSortEvent?.Invoke(operationalList);

        OnSortCategoryEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>name</b> of prefab in ascending
    /// order.
    /// </summary>
    public static void SortByNameAscending()
    {
        operationalList = operationalList.OrderBy(o => o.modelName).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortNameAscendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    ///  Sorts the current active list using <b>c#</b> sorting method based on name of prefab in
    ///  decending order.
    /// </summary>
    public static void SortByNameDescending()
    {
        operationalList = operationalList.OrderByDescending(o => o.modelName).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortNameDescendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>date modified</b> of prefab
    /// in ascending order 
    /// </summary>
    public static void SortByDateModifiedAscending()
    {
        operationalList = operationalList.OrderBy(o => o.lastModifiedTime).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortFileLastModifiedAscendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>file size</b> of
    /// prefab in ascending order.
    /// </summary>
    public static void SortByFileSizeAscending()
    {
        operationalList = operationalList.OrderBy(o => o.fileSize).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortFileSizeAscendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>date modified</b> of prefab
    /// in descending order.
    /// </summary>
    public static void SortByDateModifiedDescending()
    {
        operationalList = operationalList.OrderByDescending(o => o.lastModifiedTime).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortFileLastModifiedDescendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>file size</b> of
    /// prefab in descending order.
    /// </summary>
    public static void SortByFileSizeDescending()
    {
        operationalList = operationalList.OrderByDescending(o => o.fileSize).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortFileSizeDescendingEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Sorts the current active list using <b>c#</b> sorting method based on <b>extension</b> of
    /// prefab.
    /// </summary>
    public static void SortByExtension()
    {
        operationalList = operationalList.OrderBy(o => o.extension).ToList();

        OnSortEvent?.Invoke(operationalList);

        OnSortExtensionEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Resets the current active list to the original snapshot, then triggers an event to bring
    /// every layout back to its original position, alignment etc of all the generated disklods.
    /// This method is also attched to the restore button.
    /// </summary>
    public static void RestoreUIList()
    {
        ResetListToOriginalSnapshot();

        OnRestoreUIListEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// This redraws the grid with the current filtered or sorted list without resetting it, unlike
    /// RestoreUIList.
    /// </summary>
    public static void RefreshGrid() { OnRestoreUIListEvent?.Invoke(operationalList); }

    /// <summary>
    /// Retrieves the ContentHandleDescriptor associated with the given name
    /// </summary>
    /// <param name="name">The name of the ContentHandleDescriptor to retrieve.</param>
    /// <returns>Returns the ContentHandleDescriptor with the specified name, or null if no descriptor with that name exists.</returns>
    private static ContentHandleDescriptor GetContentHandleDescriptorFrom(string name)
    {
        // This returns the first partial match. For example, name "Car" also matches "CarTruck",
        // so list order decides the result.
        foreach (var descriptor in operationalList)
        {
            if (descriptor.dataTuple.prefabData.ModelName.Contains(name))
            {
                return descriptor;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes all diorama data from the list of dioramas and invokes the OnFilterEvent.
    /// </summary>
    public static void FilterByDiorama()
    {
        // Removal works on the current list in place, so it narrows any filter already applied.
        operationalList.RemoveAll(x => x.isDiorama);

        OnFilterEvent?.Invoke(operationalList);
    }
    
    /// <summary>
    /// A method used to prioritize the import of sample assets
    /// </summary>
    /// <param name="elements"> List of sample assets</param>
    public static void SortByImportSamples(List<LayoutDataTuple> elements)
    {
        // revert to base state list
        ResetListToOriginalSnapshot();

        // make a copy of any prefabs already  who match sample assets in the scene
        List<ContentHandleDescriptor> prefabs = operationalList.FindAll(x => x.isPrefab);
        // make a copy of any assets who match sample assets in the scene
        List<ContentHandleDescriptor> externals = operationalList.FindAll(x => !x.isPrefab);

        // clear to order as we want the sample assets to be move to the top of the list
        operationalList.Clear();
        
        // re-order to list so prefabs are first
        foreach (var content in prefabs)
        {
            // This leaves the list in prefab-first, externals-after order, and each group keeps
            // its snapshot order. The elements argument is not read.
            operationalList.Add(content);
        }

        foreach (var content in externals)
        {
            operationalList.Add(content);
        }

        // The diorama filter runs before OnSortEvent, so the hidden entries are already gone when
        // subscribers redraw. This also raises OnFilterEvent first.
        if (Singleton<MenuController>.Instance.flag_HideDiroramaThumb)
        {
            FilterByDiorama();
        }

        OnSortEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Filters the current active list based on different categories of the prefab given as a 
    /// parameter and set the UI sheets accordingly.
    /// </summary>
    /// <param name="category">Category of type enumeration holding specific category</param>
    public static void FilterByCategory(Category category)
    {
        // Each category filter starts again from the full snapshot, so repeated category choices
        // do not stack.
        ResetListToOriginalSnapshot();

        // An entry is kept only if all of its category bits are in the mask. For example, mask
        // 0b0110 keeps an entry with 0b0100 and drops one with 0b0101. An entry with category 0
        // always passes.
        operationalList.RemoveAll(x =>
            (((int) category) & ((int) (x.isPrefab ? x.dataTuple.prefabData.Category
                : x.dataTuple.externalHandler
                    ? x.dataTuple.externalHandler.ModelReference.Category
                    : x.dataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.category)))
            != ((int) (x.isPrefab ? x.dataTuple.prefabData.Category
                : x.dataTuple.externalHandler
                    ? x.dataTuple.externalHandler.ModelReference.Category
                    : x.dataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.category)));

        if (Singleton<MenuController>.Instance.flag_HideDiroramaThumb)
        {
            FilterByDiorama();
        }

        OnFilterEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Filter method that takes in Hashset of strings containing different extension names
    /// and set the different file extensions to the operationalList
    /// </summary>
    /// <param name="extensions"> Different extension : .psarc(renamed as .obj so it compatables with unity
    /// for now) ,.obj , .fbx</param>
    public static void FilterByExtension(HashSet<string> extensions)
    {
        // This narrows the current list without a reset, so it stacks on earlier filters and
        // searches. The extension must match exactly, including case and dot.
        operationalList.RemoveAll(x => !extensions.Contains(x.extension));

        OnFilterEvent?.Invoke(operationalList);

        OnFilterExtensionEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// Method used to search the list to get the individual based on match
    /// </summary>
    /// <param name="keyword"> keyword is the string word to find match in the list</param>
    public static void SearchByKeyword(string keyword)
    {
        // The search also works on the current list, so repeated searches narrow it further until
        // RestoreUIList is called.
        operationalList.RemoveAll(x => KeywordSearchLogic(x.modelName, keyword));

        OnSearchEvent?.Invoke(operationalList);
    }

    /// <summary>
    /// A method used to remove the selected disk model from the list and various
    /// scripts are subscribed to it to remove particular disk from their list as well
    /// </summary>
    /// <param name="index">Index is to identify the index of the model from the grid and remove it from
    /// the list as well</param>
    public static void DeleteModelFromExploreMenu(int index)
    {
        // The index is a position in the current filtered or sorted list, not in the snapshot. An
        // index out of range throws ArgumentOutOfRangeException.
        var toRemoved = operationalList.ElementAt(index);
        operationalList.Remove(toRemoved);

        // Removing the entry from the snapshot keeps it from coming back on the next reset or
        // restore.
        baseSnapshot.Remove(toRemoved);

        OnDeleteFromExploreMenuEvent?.Invoke(operationalList, toRemoved);
    }

    /// <summary>
    /// A method used to remove the selected disk model from the list and various
    /// scripts are subscribed to it to remove particular disk from their list as well
    /// </summary>
    /// <param name="index">Index is to identify the index of the model from the grid and remove it from
    /// the list as well</param>
    public static void DeleteModelFromSingleViewMenu(int index)
    {
        var toRemoved = operationalList.ElementAt(index);
        
        operationalList.Remove(toRemoved);

        baseSnapshot.Remove(toRemoved);

        OnDeleteFromSingleViewMenuEvent?.Invoke(operationalList, toRemoved);
    }
    
    /// <summary>
    /// Removes only the prefab from the operational list and broadcasts changes to subscribers.
    /// (Doesn't remove .xobj or .thumbnails files).
    /// </summary>
    /// <param name="prefabIndices"></param>
    public static void  DeletePrefabForImportingSampleAssets(List<int> prefabIndices)
    {
        // All prefabs in the current list are removed, whatever prefabIndices holds. Prefabs
        // already filtered out stay in the snapshot.
        var toRemove = operationalList.FindAll(x=> x.isPrefab).ToList();

        foreach (var prefab in toRemove)
        {
            operationalList.Remove(prefab);
            
            baseSnapshot.Remove(prefab);
        }
        
        // Subscribers get the full list of removed descriptors so they can drop the matching grid
        // items.
        OnDeleteToImportSampleAsset?.Invoke(operationalList, toRemove);
    }

    //method used to hide prefab model from grid and list
    public static void HidePefab(string prefabName)
    {
        // Find returns null when there is no match. Remove(null) then returns false, and
        // subscribers receive null as the removed descriptor.
        var toRemove = operationalList.Find(x => x.dataTuple.prefabData.ModelName == prefabName);

        operationalList.Remove(toRemove);

        baseSnapshot.Remove(toRemove);

        OnHidePrefabEvent?.Invoke(operationalList, toRemove);
    }
}
