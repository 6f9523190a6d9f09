/*
 * Fills a list with one thumbnail entry per model that CreateDemo holds. Each entry is labelled
 * with its GameObject name with "(Clone)" and "Rotate" removed, and shows a texture from
 * Thumbnail2D_Handler. Entries are built only when the container is empty, so DestroyContent must
 * run before a rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class DynamicDemoList : Singleton<DynamicDemoList>
{
    [SerializeField]
    private Transform m_DynamicListContent;
    [SerializeField]
    private GameObject m_DemoListThumbnailPrefab;
    public GameObject m_firstThumbnail;
   //..Demo//.
    public void PopulateDemoList()
    {
        //..DEMOSETTINGS..//.
        if (m_DynamicListContent.childCount == 0)//if already populated dont repopulate//..Demo
        {
            foreach (ModelDataForDemo item in Singleton<CreateDemo>.Instance.m_DemoModels)
            {
                //NOTE:Prefab thumbnail instatiate & UI data. Do it for initial
                GameObject go = Instantiate(m_DemoListThumbnailPrefab, m_DynamicListContent); //get the prefab thumbnail instantiated

                //TEXT
                var result = item.layoutDataTuple.gameObject.name;
                // Replace removes every occurrence; for example, "RotateCar(Clone)" becomes "Car".
                if (result.Contains("(Clone)"))
                {
                    result = result.Replace("(Clone)", "");
                }
                if (result.Contains("Rotate"))
                {
                    result = result.Replace("Rotate", "");
                }
                go.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = result;

                //IMAGE
                Texture2D t = Thumbnail2D_Handler.LoadTexture(item.layoutDataTuple.gameObject.name, item.layoutDataTuple.gridIndex);
                // The texture is looked up with the unstripped name plus the grid index.
                go.GetComponent<RawImage>().texture = t;
            }
        }
        // Reads child 0 after building, so the container must have at least one entry or GetChild
        // throws.
        m_firstThumbnail = m_DynamicListContent.GetChild(0).gameObject;

    }
    /// <summary>
    /// Destroy takes effect at the end of the frame, so a PopulateDemoList call in the same frame
    /// still sees the old children and does not rebuild.
    /// </summary>
    public void DestroyContent()
    {
        foreach (Transform child in m_DynamicListContent)
        {
            Destroy(child.gameObject);
        }
    }
}
