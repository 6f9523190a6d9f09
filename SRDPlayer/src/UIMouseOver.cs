/*
 * Sets mouseOver each frame to whether the mouse is over this exact UI object, using an
 * event-system raycast at the pointer position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using SRD.Core;
using SRD.Utils;

public class UIMouseOver : MonoBehaviour
{
    private PointerEventData pointData;
    public bool mouseOver;
    private SRDCameras _srdCameras;

    private void Start()
    {
        pointData = new PointerEventData(EventSystem.current);
        var manager = SRDSceneEnvironment.GetSRDManager();
        _srdCameras = new SRDCameras(manager);
    }

    private void Update()
    {
        var raycastResults = new List<RaycastResult>();

        pointData.position = Input.mousePosition;

        if (raycastResults == null || pointData == null)
            return;

        EventSystem.current.RaycastAll(pointData, raycastResults);

        mouseOver = false;

        // Only a hit on this object itself counts. Hits on its children or on other objects leave
        // mouseOver false.
        for (int i = 0; i < raycastResults.Count; i++)
        {
            if (raycastResults[i].gameObject == this.gameObject)
            {
                mouseOver = true;
                return;
            }
            else
            {
                mouseOver = false;
            }
        }
    }
}
