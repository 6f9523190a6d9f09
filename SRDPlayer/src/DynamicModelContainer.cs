/*
 * Keeps one persistent list of dynamically loaded models, held by a single instance that survives
 * scene loads. AddModelInfo completes the entry appended last and numbers it from the list count.
 * ResetChildren parents every model back under this object and hides it.
 * UpdateModelBoundsAndResetPivot recomputes a model's bounds before resetting its pivot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicModelContainer : MonoBehaviour
{
    public List<DynamicModelInfo> m_DynamicModelInfoList = new List<DynamicModelInfo>();

    [Serializable]
    public class DynamicModelInfo
    {
        public string name;
        public int ModelID;
        public string path;
        public Category category;
        public ModelInfo modelInfo;
    }

    public static Action<ModelInfo, string> OnDynamicModelAddedEvent;

    private static DynamicModelContainer instance;
    public static DynamicModelContainer Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The first instance to wake becomes the shared one; any later copy destroys its own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    internal GameObject UpdateModelBoundsAndResetPivot(ModelInfo modelInfo)
    {
        modelInfo.UpdateModelBounds();

        return modelInfo.ResetPivot(this);
    }

    /// <summary>
    /// Fills in the most recently appended entry, so an entry must already exist; on an empty list
    /// the index is -1 and the indexer throws. The ID equals the list count, so the third entry
    /// gets ID 3 and IDs start at 1.
    /// </summary>
    internal void AddModelInfo(ModelInfo modelInfo)
    {
        m_DynamicModelInfoList[m_DynamicModelInfoList.Count - 1].modelInfo = modelInfo;
        m_DynamicModelInfoList[m_DynamicModelInfoList.Count - 1].modelInfo.modelID = m_DynamicModelInfoList.Count;
        m_DynamicModelInfoList[m_DynamicModelInfoList.Count - 1].ModelID = m_DynamicModelInfoList.Count;
    }

    /// <summary>
    /// Every entry must already have its modelInfo set, or the loop throws on that entry.
    /// </summary>
    internal void ResetChildren()
    {
        foreach (DynamicModelInfo dynamicModelInfo in m_DynamicModelInfoList)
        {
            dynamicModelInfo.modelInfo.transform.SetParent(transform);
            dynamicModelInfo.modelInfo.gameObject.SetActive(false);
        }
    }
}
