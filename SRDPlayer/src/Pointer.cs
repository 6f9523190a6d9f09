/*
 * Moves this object as the 3D cursor every frame and keeps the distance-sorted raycast hits for
 * GetRaycastHits. Over UI, with no hit, or outside the MODELS and DEMOCREATION categories, the
 * cursor sits at the screen-to-world point with the fixed cursorRotationIn2D. Otherwise it snaps
 * to the nearest hit not on the OptionsMenu layer and faces along that surface's normal. A left
 * click on a Sphere or Sphere2 collider switches the selected model.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class Pointer : Singleton<Pointer>
{
    private SRD.Core.SRDCameras _srdCameras;
    private Camera mWatcherCamera;

    public Vector3 cursorRotationIn2D = new Vector3(-150, 0, 0);
    public SRD.Core.SRDManager _srdManager;
    public RaycastHit[] raycastHits;
    private int optionsMenuLayerId;

    void Start()
    {
        // _srdManager must be assigned before Start, since the cameras used for every ray are
        // built from it.
        _srdCameras = new SRD.Core.SRDCameras(_srdManager);
        mWatcherCamera = _srdCameras.WatcherCamera;

        Cursor.visible = false;

        optionsMenuLayerId = LayerMask.NameToLayer("OptionsMenu");
    }

    void Awake()
    {
        // Set cursor to be invisible
        Cursor.visible = false;
    }

    void Update()
    {
        Ray ray = new Ray();
        RaycastHit hit = new RaycastHit();

        Vector3 mousePosition = Input.mousePosition;

        ray = _srdCameras.ScreenPointToRay(mousePosition);

        Vector3 pointer = _srdCameras.ScreenToWorldPoint(mousePosition);
        // Cleared every frame so that UI and no-hit frames report no hits rather than the last
        // frame's.
        raycastHits = Array.Empty<RaycastHit>();

        // 클릭이 UI인지 판별할 수 있다
        if (EventSystem.current.IsPointerOverGameObject())
        {
            SetPoitnerIn2D(pointer);
            return;
        }

        if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity))
        {
            //Re-Sort your raycast that has just been performed
            RaycastHit[] allhits = Physics.RaycastAll(ray);
            Array.Sort(allhits, delegate (RaycastHit aCast, RaycastHit bCast)
            { //cast "cuts" into the raycast and hits an obejct at a particular distance from the rays source
              //compare the distance of the objects hit by a particular ray
              //return the object that has the smallest distance from the source
                return aCast.distance.CompareTo(bCast.distance);
            });


            raycastHits = allhits;

            for (int i = 0; i < raycastHits.Length; i++)
            {
                if (raycastHits[i].transform.name == "Sphere" || raycastHits[i].transform.name == "Sphere2")
                {
                    // Switches only when a selection already exists, differs from the hit and the
                    // button went down this frame. The sphere's grandparent name is matched
                    // against ModelGameObjectList to set the index, and the first match wins.
                    if (ViewerDisplayParent.Instance.SelectedGameObject != null && ViewerDisplayParent.Instance.SelectedGameObject != raycastHits[i].transform.parent.parent.name && Input.GetMouseButtonDown(0))
                    {
                        ViewerDisplayParent.Instance.SelectedGameObject = raycastHits[i].transform.parent.parent.name;
                        for (int k = 0; k < ViewerDisplayParent.Instance.ModelGameObjectList.Count; k++)
                        {
                            if (ViewerDisplayParent.Instance.ModelGameObjectList[k].name == ViewerDisplayParent.Instance.SelectedGameObject)
                            {
                                ViewerDisplayParent.Instance.SelectedGameObjectIndex = k;
                                break;
                            }
                        }
                    }
                }
            }

            if (IsInExploreOrCreateDemo() == true)
            {
                hit = GetRaycastHitInExploreOrCreateDemo(raycastHits);

                transform.position = hit.point;
                // FromToRotation turns the cursor's forward axis onto the surface normal.
                transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
            }
            else
            {
                SetPoitnerIn2D(pointer);
            }
        }
        else
        {
            SetPoitnerIn2D(pointer);
        }
    }

    void SetPoitnerIn2D(Vector3 _mousePosition)
    {
        transform.position = _mousePosition;
        transform.rotation = Quaternion.Euler(cursorRotationIn2D);
    }

    bool IsInExploreOrCreateDemo()
    {
        MenuCategory menuCategory = MenuController.Instance.ActiveMenuCategory;
        return menuCategory == MenuCategory.MODELS || menuCategory == MenuCategory.DEMOCREATION;
    }

    /// <summary>
    /// Returns the nearest hit not on the OptionsMenu layer; if every hit is on it, returns the
    /// nearest one.
    /// </summary>
    RaycastHit GetRaycastHitInExploreOrCreateDemo(RaycastHit[] _raycastHits)
    {
        for (int i = 0; i < _raycastHits.Length; i++)
        {
            if (_raycastHits[i].collider.gameObject.layer != optionsMenuLayerId)
            {
                return _raycastHits[i];
            }
        }

        return _raycastHits[0];
    }

    public RaycastHit[] GetRaycastHits()
    {
        return raycastHits;
    }
}
