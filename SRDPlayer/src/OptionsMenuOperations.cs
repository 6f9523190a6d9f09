/*
 * Removes models from the explore menu and single-view menu, and forwards auto-rotate requests to
 * whoever listens. Each removal first returns to the explore menu. It then has the theme and
 * animation save systems drop the model by a path key, destroys its cached textures and finally
 * deletes it through ContentManager. The model is the current layout tuple, or in diorama mode the
 * element at the single-view scroll index.
 */
using System.Collections.Generic;
using System.Collections.Generic;
using System;
using Assimp;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using SRDPlayer.Theme;

public class OptionsMenuOperations : Singleton<OptionsMenuOperations>
{
    public static Action ToggleAutoRotateSignal;
    public static Action StopAutoRotateSignal;

    #region GenericMethods
    #region Import_Example_Assets_Menu
    public void RemovePrefabUsingGridIndex(List<int> prefabGridIndex)
    {
        ContentManager.DeletePrefabForImportingSampleAssets(prefabGridIndex);
    }
    #endregion
    #region Explore_Menu
    public void RemoveModelFromExploreMenu()
    {
        Singleton<MenuController>.Instance.GoToExploreMenu();
        Singleton<LayoutHandler>.Instance.ResetDoubleClick();
		
        RemoveModelFromTheme(Singleton<LayoutDataHandler>.Instance.CurrentTuple);
        RemoveModelFromAnimation(Singleton<LayoutDataHandler>.Instance.CurrentTuple);
        DeleteTextures(Singleton<LayoutDataHandler>.Instance.CurrentTuple.uuid);
        // Deletion comes last, after the tuple's name, path and uuid have been read for cleanup.
        ContentManager.DeleteModelFromExploreMenu((int)Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);
    }
    #endregion
    #region SingleView_Menu
    public void RemoveModelFromSingleViewMenu()
    {
        Singleton<MenuController>.Instance.FadeLightAndGoToExploreMenu();
        
        // In diorama mode, the target is taken from the layout elements at the single-view scroll
        // index instead of the current tuple.
        if(Singleton<MenuController>.Instance.check_DioramaMode())
        {
            RemoveModelFromTheme(Singleton<LayoutDataHandler>.Instance.elements[Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex]);
            RemoveModelFromAnimation(Singleton<LayoutDataHandler>.Instance.elements[Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex]);
            DeleteTextures(Singleton<LayoutDataHandler>.Instance.elements[Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex].uuid);
            ContentManager.DeleteModelFromSingleViewMenu(Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex);
        }
        else{
            RemoveModelFromTheme(Singleton<LayoutDataHandler>.Instance.CurrentTuple);
            RemoveModelFromAnimation(Singleton<LayoutDataHandler>.Instance.CurrentTuple);
            DeleteTextures(Singleton<LayoutDataHandler>.Instance.CurrentTuple.uuid);
            ContentManager.DeleteModelFromSingleViewMenu((int)Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);	
        }
    }
    #endregion
    #endregion

    #region Theme
    private void RemoveModelFromTheme(LayoutDataTuple _tuple)
    {
        // The key is the GameObject name for prefabs, then the external handler's file path when a
        // handler is present, otherwise the dummy thumbnail's saved file path;
        // RemoveModelFromAnimation picks its key the same way.
        string path = (_tuple.isPrefab)? _tuple.gameObject.name :((_tuple.externalHandler) ? _tuple.externalHandler.ModelReference.FilePath: _tuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath);
        Singleton<ThemeController>.Instance.ModelRemoved(path);
    }
    #endregion

    #region Animation
    private void RemoveModelFromAnimation(LayoutDataTuple _tuple)
    {
        string fileName = (_tuple.isPrefab) ?  _tuple.gameObject.name :((_tuple.externalHandler) ? _tuple.externalHandler.ModelReference.FilePath: _tuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath );
        Singleton<AnimationSaveSystem>.Instance.RemoveModel(fileName);
    }
    #endregion

    #region Texture
    private void DeleteTextures(ModelUUID key)
    {
        // Each cached texture object for the uuid is destroyed before the entry is removed from
        // the map.
        if (TextureProcessor.CurrentModelTexture.ContainsKey(key))
        {
            TextureProcessor.CurrentModelTexture[key].ForEach(obj =>
            {
                UnityEngine.Object.Destroy(obj);
            });
            TextureProcessor.CurrentModelTexture.Remove(key);
            TextureProcessor.CurrentModelTexture[key] = null;
            System.GC.Collect();
        }

    }
    #endregion

    #region Prefab_Operations

    public void HidePrefab(string name)
    {
        ContentManager.HidePefab(name);
    }
   
    #endregion
    
    #region AutoRotate
    
    public void ToggleAutoRotate()
    {
        // With no subscriber, the null-conditional call does nothing; StopAutoRotate behaves the
        // same way.
        ToggleAutoRotateSignal?.Invoke();
    }

    public void StopAutoRotate()
    {
        StopAutoRotateSignal?.Invoke();
    }
    #endregion
}
