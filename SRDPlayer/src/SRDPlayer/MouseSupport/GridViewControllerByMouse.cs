/*
 * Maps the mouse pointer to a grid cell index using invisible colliders whose names start with
 * that index. CreateGridCellColliders rebuilds one collider per position, names it "i_" plus the
 * prefab's name, and parents it under LayoutHandler. DetectGridCellIndex casts a ray downward from
 * the pointer's first hit, parses the index from the collider it finds, and asks LayoutHandler to
 * move the grid when the hovered index changes. HandleMouseClickAction passes a left click on the
 * hovered cell to MenuController.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SRDPlayer.MouseSupport
{
    public class GridViewControllerByMouse : Singleton<GridViewControllerByMouse>
    {
        [SerializeField] GameObject m_colliderPrefab = null;

        /// <summary>
        /// A value of -1 means no cell is hovered; every branch of DetectGridCellIndex that finds
        /// no cell resets it to this value.
        /// </summary>
        int m_pointerHoverIndex = -1;
        List<GameObject> m_cellColliders = new List<GameObject>();
        
        private MenuCategory m_activeMenu { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        void DetectGridCellIndex()
        {
            RaycastHit[] _raycastHits = Pointer.Instance.GetRaycastHits();

            int _currentGridIndex = -1;

            if (_raycastHits == null)
            {
                m_pointerHoverIndex = _currentGridIndex;
                return;
            }
            
            if (_raycastHits.Length > 0)
            {
                // The ray goes straight down from the point where the pointer's ray first hit, to
                // find the cell collider underneath.
                if (Physics.Raycast(_raycastHits[0].point, Vector3.down, out RaycastHit _hit, Mathf.Infinity))
                {
                    // Example: a collider named "3_" followed by the prefab name yields index 3; a
                    // hit whose name has no underscore leaves the index at -1.
                    if (_hit.collider.gameObject.name.Contains("_"))
                        _currentGridIndex = int.Parse(_hit.collider.gameObject.name.Split('_')[0]);
                }
            }

            // The grid moves only when the pointer reaches a different, real cell, so moving off
            // every cell leaves the grid where it is.
            if (m_pointerHoverIndex != _currentGridIndex && _currentGridIndex != -1)
            {
                Singleton<LayoutHandler>.Instance.MoveGridToIndex(_currentGridIndex, 0.05f);
            }
                
            m_pointerHoverIndex = _currentGridIndex;
        }
        void HandleMouseClickAction()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (m_pointerHoverIndex != -1)
                {
                    Singleton<MenuController>.Instance.ClickedOnModelInGridView(m_pointerHoverIndex);
                }
            }
        }

        public void CreateGridCellColliders(List<Vector3> _positions)
        {
            foreach (GameObject _collider in m_cellColliders)
            {
                // DestroyImmediate removes the old colliders during this call, before the list is
                // cleared and refilled.
                DestroyImmediate(_collider);
            }
            m_cellColliders.Clear();

            for (int i = 0; i < _positions.Count; i++)
            {
                GameObject _cell = Instantiate(m_colliderPrefab, _positions[i], Quaternion.identity);
                // The index prefix is what DetectGridCellIndex parses back, so the index matches
                // the position's place in the list.
                _cell.name = i.ToString() + "_" + _cell.name;
                _cell.transform.parent = LayoutHandler.Instance.transform;
                m_cellColliders.Add(_cell);
            }
        }

        public List<GameObject> GetExploreModelColliders()
        {
            // Returns the internal list itself, which the next rebuild clears and refills.
            return m_cellColliders;
        }
    }
}
