using System;
using System.Collections.Generic;
using UnityEngine;

// Class to store the data associated with the model in the promo mode
[System.Serializable]
public class ModelDataForDemo
{
    // Grid 좌표
    public LayoutDataTuple layoutDataTuple;

    // 몇번째 선택된 리스트 순서인지 나타냄
    public GameObject demoListNo;
}

/// <summary>
/// m_GridIndexForDemo, m_DemoModels and selectGrids are kept parallel, in selection order; the
/// labels depend on this.
/// </summary>
public class CreateDemo : Singleton<CreateDemo> {

    // Stores the index of Grid for the list of all modes
    public List<int> m_GridIndexForDemo = new List<int>();

    // 프로모션모드에 들어갈 모델데이터 리스트
    public List<ModelDataForDemo> m_DemoModels = new List<ModelDataForDemo>();

    // 선택된 그리드의 Bacckground Transparent 보임 혹은 toggle button
    public GameObject selectGrid;


    // default 기본값 Background사진
    public GameObject restGrid;

    // 프로모션모드의 그리드의 리스트
    public List<GameObject> grids;

    // 선택된 그리드모델 리스트
    public List<GameObject> selectGrids;

    // Stores the List of index in loaded of the Grids that are selected in folder order arrangmenet(editorderindexlist). 
    public List<int> orderIndexList;

    private List<LayoutDataTuple> m_currentDemoModels;

    void Start () 
	{
        orderIndexList = new List<int>();
	}

    // Add the model to the list
    public void AddModelToDemoSet (LayoutDataTuple dataTuple)
    {
        ModelDataForDemo item = new ModelDataForDemo();
     
        item.layoutDataTuple = dataTuple;

        // Handle the remove code if the same card is clicked twice to deselect it
        if(m_GridIndexForDemo.Count > 0 && m_GridIndexForDemo.Contains(item.layoutDataTuple.gridIndex)) 
        {
            int itemIndex = m_GridIndexForDemo.IndexOf(item.layoutDataTuple.gridIndex);

            int itemLayoutIndex = 0;

            // itemLayoutIndex becomes gridIndex when a grid name carries that prefix, otherwise it
            // stays 0. The grids list is then indexed by it directly.
            foreach (GameObject grid in grids)
            {
                if (grid.name.Split('_')[0] == item.layoutDataTuple.gridIndex.ToString())
                {
                    itemLayoutIndex = item.layoutDataTuple.gridIndex;
                    break;
                }
            }

            // Puts a rest placeholder at the same position and parent. The "<index>_" name prefix
            // is what later lookups match on.
            var go = Instantiate(restGrid, grids[itemLayoutIndex].transform.position, Quaternion.identity);
            go.name = itemLayoutIndex.ToString() + "_" + go.name;
            // Removed from selectGrids before Destroy, so the label loop below skips it.
            selectGrids.Remove(grids[itemLayoutIndex]);
            go.transform.SetParent(grids[itemLayoutIndex].transform.parent);
            Destroy(grids[itemLayoutIndex]);
            grids[itemLayoutIndex] = go;

            // Remove the list
            m_DemoModels.RemoveAt(itemIndex);

            // 프로모션모드 모델 데이터 리스트에서 에디트 모드의 인덱스리스트에서 현재 선택된 모델의 순서를 제거한다
            for (int i = 0; i < m_GridIndexForDemo.Count; i++)
            {
                 // Removes by position, which assumes editorderIndexList holds the same order as
                 // m_GridIndexForDemo.
                 if (m_GridIndexForDemo[i] == item.layoutDataTuple.gridIndex)
                 Singleton<DemoListReorder>.Instance.editorderIndexList.RemoveAt(i);
            }

            // Removed only after the loop, because the loop relies on its positions.
            m_GridIndexForDemo.Remove(item.layoutDataTuple.gridIndex);
        }

        // 처음 들어와서 진행한다
        else
        {
            // new model이 들어오면 리스트를 추가시킨다
            m_DemoModels.Add(item);

            // new model이 들어오면 editorderindex list에 더한다
            Singleton<DemoListReorder>.Instance.editorderIndexList.Add(item.layoutDataTuple.gridIndex);
            int itemLayoutIndex = 0;

            foreach (GameObject grid in grids)
            {
                if (grid.name.Split('_')[0] == item.layoutDataTuple.gridIndex.ToString())
                {
                    itemLayoutIndex = item.layoutDataTuple.gridIndex;
                    break;
                }
            }

            var go = Instantiate(selectGrid, grids[itemLayoutIndex].transform.position, Quaternion.identity);
            go.name = itemLayoutIndex.ToString() + "_" + go.name;

            go.transform.SetParent(grids[itemLayoutIndex].transform.parent);
            Destroy(grids[itemLayoutIndex]);
            grids[itemLayoutIndex] = go;
            // The new selection goes to the end of every parallel list.
            selectGrids.Add(go);

            // 프모에서 사용될 인덱스를 복사한다
            m_GridIndexForDemo.Add(item.layoutDataTuple.gridIndex);
        }

        // Relabels every selected grid with its 1-based selection order, for example the third
        // pick shows "3".
        for (int i = 0; i < m_DemoModels.Count; i++)
        {
            selectGrids[i].transform.GetChild(0).GetComponentInChildren<TMPro.TextMeshPro>().text = (m_GridIndexForDemo.IndexOf(m_DemoModels[i].layoutDataTuple.gridIndex) + 1).ToString();
        }
    }

    // Mode : promotional mode 에서 edit mode 이동시 그리들을 다시 생성하고 인덱스 리스트에 그리드들을 추가시킨다
    public void SetRestGrid()
    {
        // One rest grid per layout position, parented under the element with the same index.
        // positions and elements must have the same count.
        for (int i = 0; i < Singleton<LayoutHandler>.Instance.positions.Count; i++)
        {
            // 인스턴스화
            var go = Instantiate(restGrid, Singleton<LayoutHandler>.Instance.positions[i], Quaternion.identity);
            go.name = i.ToString() + "_" + go.name;

            // 그리드의 리스트를 레이아웃데이터핸들러의 엘리먼트하고 페어링하여 리스트를 만든다.
            go.transform.SetParent (Singleton<LayoutDataHandler>.Instance.elements[i].gameObject.transform);

            grids.Add(go);
        }

        // Edit --> Promotional 로 이동시 기존에 있는 리스트에서 그리드를 넣는다
        if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress)
        {
            // editorderindex 리스트 수만큼 반복한다
            for (int i = 0; i < orderIndexList.Count; i++)
        {
            // gridNo serves both as the layout gridIndex and as the index into grids.
            int gridNo = orderIndexList[i];
            ModelDataForDemo modeldc = new ModelDataForDemo();

            foreach (var dataTuple in Singleton<LayoutDataHandler>.Instance.elements)
            {
                // 모델 데이터 가져옴
                if (dataTuple.gridIndex == gridNo)
                {
                    // If no element has this gridIndex, layoutDataTuple stays null and the next
                    // use throws.
                    modeldc.layoutDataTuple = dataTuple;
                }
            }

                m_DemoModels.Add(modeldc);
                // 순서대로 editorderIndexList에 gridIndex를 추가해준다.
                // 에디트모드로 가면 다시 초기화 되므로 업데이트 해준다
                Singleton<DemoListReorder>.Instance.editorderIndexList.Add(modeldc.layoutDataTuple.gridIndex);

                GameObject demo = Instantiate(selectGrid, grids[gridNo].transform.position, Quaternion.identity);
                demo.name = gridNo.ToString() + "_" + demo.name;

                demo.transform.SetParent(grids[gridNo].transform.parent);
                Destroy(grids[gridNo]);
                grids[gridNo] = demo;
                selectGrids.Add(demo);

                // 프모에서 사용될 인덱스를 복사한다
                m_GridIndexForDemo.Add(modeldc.layoutDataTuple.gridIndex);
            }

            for (int i = 0; i < m_DemoModels.Count; i++)
            {
                selectGrids[i].transform.GetChild(0).GetComponentInChildren<TMPro.TextMeshPro>().text = (m_GridIndexForDemo.IndexOf(m_DemoModels[i].layoutDataTuple.gridIndex) + 1).ToString();
            }
        }

    }

    // When clicked to overwrite on an existing demo set or save it as a new one
    public void DemoCreation()
    {
        // When the save button of Overwrite/save To new is clicked, the current pop up is closed (other menus can be accessed again).
        Singleton<DemoPlay>.Instance.m_CurrentDemoPlayButton = DemoPlayButtonPress.NONE;

        Singleton<MenuController>.Instance.GoToDemoCreationMenu();

        // Clears the preview names so the next preview starts without a name.
        Singleton<DemoModeSerializer>.Instance.demoNameBeforePreview = "";
        Singleton<DemoModeSerializer>.Instance.demoNameUpdatedBeforePreview = "";

    }

    // when promo mode button is clicked, the grids are destroyed and later created when in edit mode
    public void DestroyDemoSet()
    {
        // Destroy takes effect at frame end, while the lists are cleared at once.
        foreach (var grid in selectGrids)
        {
            Destroy(grid);
        }
        foreach (var grid in grids)
        {
            Destroy(grid);
        }
        grids.Clear();
        selectGrids.Clear();

        // Tells MenuController to rebuild the grids later.
        Singleton<MenuController>.Instance.initCreateGrid = true;
        // m_DemoModels and orderIndexList are not cleared here.
        m_GridIndexForDemo.Clear();
    }

}
