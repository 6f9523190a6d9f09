/*
 * Returns to the explore menu, then deletes the model at the layout's current cell index.
 */
using UnityEngine;

public static class ViewerSceneDelete
{
    public static void RemoveModel()
    {
        Singleton<MenuController>.Instance.GoToExploreMenu();
        ContentManager.DeleteModelFromExploreMenu((int)Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);
    }
}
