/*
 * Holds one grid entry's references and flags, and converts its thumbnail into an external model
 * once the saved import file exists on disk.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class LayoutDataTuple
{
    public ModelUUID uuid = ModelUUID.Empty;

    public PrefabDataHandler prefabData;
    public ModelGridSceneHandler externalHandler;
    public DummyThumbnailHandler m_DummyThumbnailHandler;
    public GameObject gameObject;
    public int gridIndex;
    public bool isPrefab;
    public bool isDiorama;

    internal void ConvertToExternalModel()
    {
        // If the file is missing, the not-found UI is shown and nothing is converted.
        if (File.Exists(m_DummyThumbnailHandler.m_FileImportSaveData.filepath) == false)
        {
            Singleton<MenuController>.Instance.ShowNotFoundFileUI();
            return;
        }

        Singleton<LayoutDataHandler>.Instance.ConvertThumbnailToExternalModel(this, m_DummyThumbnailHandler.m_FileImportSaveData);
    }
}
