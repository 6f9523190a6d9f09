/*
 * Turns the most recently added model, the last entry in ModelGameObjectList, by 90 degrees per
 * button press and stores the result on confirm. In grid mode, confirm copies that rotation onto
 * LayoutDataHandler's current tuple, returns the tuple to its grid slot and rescales it. It then
 * passes the rotation, the offset-corrected position and the scale to ModelOrientationSerializer
 * and triggers a manual save. In diorama mode it instead saves the ViewerDisplayParent's own
 * transform against the matching snapshot entry.
 */
using UnityEngine;

public class ModelOrientationRotation : Singleton<ModelOrientationRotation>
{
    //그리드 모드에서 오브젝트 방향+위치 변경시키기
    void UpdateRotationInGridView()
    {
        // The rotation is read from the last model in the list, so that entry must be the one
        // being edited. The position comes from LayoutHandler.positions, indexed by the tuple's
        // gridIndex.
        Quaternion modelRotation = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.rotation;
        LayoutDataHandler.Instance.CurrentTuple.gameObject.transform.rotation = modelRotation;
        LayoutDataHandler.Instance.CurrentTuple.gameObject.transform.position = LayoutHandler.Instance.positions[LayoutDataHandler.Instance.CurrentTuple.gridIndex];
        LayoutDataHandler.Instance.RePositioningAndScaling(LayoutDataHandler.Instance.CurrentTuple.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);
        ResetFBChildToZero();
    }

    public void ResetFBChildToZero()
    {
        try
        {
            // Acts only when the current tuple is not a prefab. Every non-prefab element whose
            // GameObject name equals the current one's gets its first child's rotation set. Any
            // exception, such as a missing child, ends the loop silently.
            if (!LayoutDataHandler.Instance.CurrentTuple.isPrefab)
            {
                foreach (LayoutDataTuple tuple in LayoutDataHandler.Instance.elements)
                {
                    if (!tuple.isPrefab)
                    {
                        if (tuple.gameObject.name == LayoutDataHandler.Instance.CurrentTuple.gameObject.name)
                        {
                            tuple.gameObject.transform.GetChild(0).rotation = new Quaternion(0, 0, 0, 0);
                        }
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void RotationX()
    {
        // Rotate works in local space by default, so each press turns the model 90 degrees about
        // its own axis; four presses return it to the start.
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.Rotate(Vector3.right, 90f);
    }

    public void RotationY()
    {
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.Rotate(Vector3.up, 90f);
    }

    public void RotationZ()
    {
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.Rotate(Vector3.forward, 90f);
    }

    //그리드 뷰에서 설정 완료 버튼 클릭시, 바뀐 회전값을 LayoutDataHandler에 반영하고 json에 저장한다.
    public void OkButton()
    {
        //다이오라마에 대한 OK버튼 메소드
        if (MenuController.Instance.check_DioramaMode() && DioramaDataSerializer.Instance.CheckDioramaNameExist(MenuController.Instance.now_DioramaName))
        {
            // Stops at the first diorama snapshot whose model name matches the current diorama
            // name; with no match, nothing is saved.
            for (int i = 0; i < LayoutDataHandler.Instance.originalSnapshot.Count; i++)
            {
                if (LayoutDataHandler.Instance.originalSnapshot[i].isDiorama == true)
                {
                    if (LayoutDataHandler.Instance.originalSnapshot[i].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == MenuController.Instance.now_DioramaName)
                    {
                        ModelOrientationSerializer.Instance.UpdateDataListTupleForDiorama(LayoutDataHandler.Instance.originalSnapshot[i], ViewerDisplayParent.Instance.gameObject.transform.rotation, ViewerDisplayParent.Instance.gameObject.transform.position, ViewerDisplayParent.Instance.gameObject.transform.localScale);
                        break;
                    }
                }
            }
        }
        else
        {
            // Runs before saving so the grid copy carries the new rotation. The saved position has
            // GetOGOffset for the current tuple subtracted.
            UpdateRotationInGridView();

            // CurrentTuple의 회전값을 데이터 핸들러에 반영하고 json에 저장한다.
            ModelOrientationSerializer.Instance.UpdateDataListTuple(LayoutDataHandler.Instance.CurrentTuple, ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.rotation, ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.position - ModelTransformationHandler.Instance.GetOGOffset(LayoutDataHandler.Instance.CurrentTuple), ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.localScale);
            ModelTransformationSerializer.Instance.ManualSaveCall();
        }
    }
}
