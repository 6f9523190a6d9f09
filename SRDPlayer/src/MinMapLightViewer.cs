/*
 * Builds a minimap of the scene's HDRP lights. SetLightPrefabForMiniMap places one marker prefab
 * per light under the stage, choosing the prefab by light type. It places each marker by the
 * light's position relative to the stage anchor and keeps it within threshold of the stage centre.
 * SetMinimapPos moves the stage between its two parents, and while the minimap is shown, Update
 * enlarges the markers of highlighted entries. Markers match lights and light UI entries by list
 * index, so the markers must be rebuilt whenever LightDataManager's lists change.
 */
using SRDPlayer.Theme;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.HighDefinition;


public class MinMapLightViewer : Singleton<MinMapLightViewer>
{
    /// <summary>
    /// This is the largest world distance a marker may sit from m_StageCenter.
    /// </summary>
    public float threshold = 0.4f;
    /// <summary>
    /// Scale of a highlighted marker; markers that are not highlighted use a fixed 0.02.
    /// </summary>
    public float SelectSize = 0.02f;

    [SerializeField]
    public List<GameObject> m_LightPrefabList;
    public GameObject m_spotlightPrefab;
    public GameObject m_normallightPrefab;
    public GameObject m_arealightPrefab;
    
    public GameObject m_MinimapStage;
    public Transform m_MinimapPos;
    public Transform m_MinimapStagePos;
    public Material m_LightActiveMat;
    public Material m_LightDeActiveMat;

    public GameObject m_MinimapBackGround;
    public Material m_MinimapBackGround_Mat;
    public GameObject m_StageCenter;

    /// <summary>
    /// Only SetMinimapPos sets this flag, and it gates the per-frame highlight check.
    /// </summary>
    private bool MiniMapActive = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (MiniMapActive)
        {
            ActiveLightButtonCheck();
        }
    }

    /// <summary>
    /// Destroys the old markers and creates one per entry of m_LightObjectList; if that list is
    /// null, nothing changes.
    /// </summary>
    public void SetLightPrefabForMiniMap()
    {
        if (LightDataManager.Instance.m_LightObjectList != null)
        {
            if(m_LightPrefabList != null)
            {
                foreach(GameObject m_Obj in m_LightPrefabList)
                {
                    Destroy(m_Obj);
                }
                m_LightPrefabList.Clear();
            }


            foreach (var lightmanager in LightDataManager.Instance.m_LightObjectList)
            {
                GameObject lightobj;

                // Each light needs HDAdditionalLightData; any type not listed falls back to the
                // point-light prefab.
                HDLightType type = lightmanager.GetComponent<HDAdditionalLightData>().type;


                switch (type)
                {
                    case HDLightType.Point:
                        lightobj = Instantiate(m_normallightPrefab, this.transform);
                        Debug.Log("Point Light");
                        break;
                    case HDLightType.Spot:

                        Debug.Log("Spot Light");
                        lightobj = Instantiate(m_spotlightPrefab, this.transform);

                        break;
                    case HDLightType.Area:
                        lightobj = Instantiate(m_arealightPrefab, this.transform);
                        Debug.Log("Area Light");
                        break;
                    default:
                        lightobj = Instantiate(m_normallightPrefab, this.transform);
                        Debug.Log("Unknown Light Type");
                        break;
                }
                lightobj.transform.SetParent(m_MinimapStage.transform);
                lightobj.name = lightmanager.name;
                
                // The light's position relative to m_MinimapStagePos becomes the marker's position
                // inside the stage.
                lightobj.transform.localPosition = m_MinimapStagePos.InverseTransformPoint(lightmanager.transform.position);

                float distance = Vector3.Distance(lightobj.transform.position, m_StageCenter.transform.position);
                Debug.Log(distance.ToString() + "::::::" + lightobj.name);
                // With threshold 0.4, a marker 0.6 away is moved along the same direction to 0.4
                // away; closer markers stay where they are.
                if (distance > threshold)
                {
                    Vector3 direction = (lightobj.transform.position - m_StageCenter.transform.position).normalized;
                    lightobj.transform.position = m_StageCenter.transform.position + direction * threshold;
                }
                // Only the light's local rotation is copied.
                lightobj.transform.localRotation = lightmanager.transform.localRotation;

                m_LightPrefabList.Add(lightobj);
            }
        }
    }

    /// <summary>
    /// Passing true parents the stage to m_MinimapPos on layer 0 and shows the background; passing
    /// false returns it to m_MinimapStagePos on layer 14 and hides the background. The layer is set
    /// on the stage root only.
    /// </summary>
    public void SetMinimapPos(bool check)
    {
        if (check)
        {
            m_MinimapStage.transform.SetParent(m_MinimapPos);
            m_MinimapStage.layer = 0;
            m_MinimapBackGround.SetActive(true);
            m_MinimapBackGround.gameObject.GetComponent<Image>().material = m_MinimapBackGround_Mat;
        }
        else
        {
            m_MinimapStage.transform.SetParent(m_MinimapStagePos);
            m_MinimapStage.layer = 14;

            m_MinimapBackGround.SetActive(false);
            m_MinimapBackGround.gameObject.GetComponent<Image>().material = m_MinimapBackGround_Mat;
        }

        MiniMapActive = check;
        // Runs after the reparenting, so the reset is relative to the new parent.
        m_MinimapStage.transform.LocalReset();
    }

    /// <summary>
    /// Gives marker LightNum the active or inactive material; LightNum must be a valid index in
    /// both m_LightObjectList and m_LightPrefabList.
    /// </summary>
    public void SetMinimapLightColor(int LightNum,bool Activeflg)
    {
        if (Activeflg)
        {
            HDLightType type = LightDataManager.Instance.m_LightObjectList[LightNum].GetComponent<HDAdditionalLightData>().type;
            switch (type)
            {
                case HDLightType.Point:
                    m_LightPrefabList[LightNum].gameObject.GetComponent<MeshRenderer>().material = m_LightActiveMat;
                    Debug.Log("Point Light");
                    break;
                case HDLightType.Spot:
                    // Spot and area markers take the first MeshRenderer found on the marker or its
                    // children, and spot markers also toggle their LineRenderer.
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<MeshRenderer>().material = m_LightActiveMat;
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<LineRenderer>().enabled = true;
                    Debug.Log("Spot Light");
                    break;
                case HDLightType.Area:
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<MeshRenderer>().material = m_LightActiveMat;
                    Debug.Log("Area Light");
                    break;
                default:
                    m_LightPrefabList[LightNum].gameObject.GetComponent<MeshRenderer>().material = m_LightActiveMat;
                    Debug.Log("Unknown Light Type");
                    break;
            }
        }
        else
        {
            HDLightType type = LightDataManager.Instance.m_LightObjectList[LightNum].GetComponent<HDAdditionalLightData>().type;

            switch (type)
            {
                case HDLightType.Point:
                    m_LightPrefabList[LightNum].gameObject.GetComponent<MeshRenderer>().material = m_LightDeActiveMat;
                    Debug.Log("Point Light");
                    break;
                case HDLightType.Spot:
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<MeshRenderer>().material = m_LightDeActiveMat;
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<LineRenderer>().enabled = false;

                    Debug.Log("Spot Light");
                    break;
                case HDLightType.Area:
                    m_LightPrefabList[LightNum].gameObject.GetComponentInChildren<MeshRenderer>().material = m_LightDeActiveMat;

                    Debug.Log("Area Light");
                    break;
                default:
                    m_LightPrefabList[LightNum].gameObject.GetComponent<MeshRenderer>().material = m_LightDeActiveMat;
                    Debug.Log("Unknown Light Type");
                    break;
            }
        }
    }

    /// <summary>
    /// For each UI entry i, its children 1 and 2 must each hold a child named Highlight. If either
    /// Highlight is active, marker i grows to SelectSize and its ActiveObj child is shown;
    /// otherwise the marker returns to 0.02 and ActiveObj is hidden.
    /// </summary>
    public void ActiveLightButtonCheck()
    {
        for(int i = 0;i< LightDataManager.Instance.m_LightManagerList.Count; i++)
        {
            bool Low = LightDataManager.Instance.m_LightManagerList[i].transform.GetChild(1).Find("Highlight").gameObject.activeSelf;
            bool High = LightDataManager.Instance.m_LightManagerList[i].transform.GetChild(2).Find("Highlight").gameObject.activeSelf;

            if(Low || High)
            {
                m_LightPrefabList[i].transform.localScale = Vector3.one * SelectSize;
                m_LightPrefabList[i].transform.Find("ActiveObj").gameObject.SetActive(true);
            }
            else
            {
                m_LightPrefabList[i].transform.localScale = Vector3.one * 0.02f;
                m_LightPrefabList[i].transform.Find("ActiveObj").gameObject.SetActive(false);
            }

        }
    }
}
