/*
 * Holds the saved import record and the diorama model descriptor for a placeholder thumbnail;
 * SetData stores the record and DioramaDataProcessing builds the descriptor through
 * StateProcessor.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class DummyThumbnailHandler : MonoBehaviour

{
    public FileImportSaveData m_FileImportSaveData;
    public MeshRenderer thumbnailQuadRenderer;

    /// <summary>
    /// Impostor is 0, and no member uses 1.
    /// </summary>
    public enum ThumbnailType : short
    {
        Impostor,
        Screenshot = 2,
        Default = 3,
    };
    public ThumbnailType thumbnailType;

    public ModelUUID ModelRef_Diorama;

    internal void SetData(FileImportSaveData data)
    {
        m_FileImportSaveData = data;
    }

    internal void DioramaDataProcessing(string dio_name,Category category) {
        ModelRef_Diorama = StateProcessor.CreateDioramaStateDescriptor(dio_name,category);
    }
}
