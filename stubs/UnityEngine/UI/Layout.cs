// Stand-in for the Unity engine (UnityEngine.UI): layout groups and ContentSizeFitter. A layout group places its active
// children at the end of each frame, as Unity's layout rebuild does, in its plain form: from the upper-left corner inside
// the padding, in sibling order, the spacing between them; the vertical and horizontal groups keep each child's own size
// (child size not controlled), the grid gives each the cell size and fills rows (or columns) by its constraint.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : EventSystems.UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }

        protected List<RectTransform> rectChildren
        {
            get
            {
                var children = new List<RectTransform>();
                foreach (Transform child in transform)
                {
                    if (child is RectTransform rect && child.gameObject.activeInHierarchy)
                    {
                        children.Add(rect);
                    }
                }
                return children;
            }
        }

        /// <summary>
        /// The layout is set again on every LateUpdate, whether or not anything has changed. Unity
        /// rebuilds a layout only after it is marked dirty.
        /// </summary>
        protected virtual void LateUpdate()
        {
            SetLayout();
        }

        protected abstract void SetLayout();

        // Anchors the child to the parent's upper-left corner and puts its near edge at pos along the axis (0 x, 1 y downwards).
        protected static void SetChildAlongAxis(RectTransform child, int axis, float pos)
        {
            child.anchorMin = Vector2.up;
            child.anchorMax = Vector2.up;
            Vector2 anchored = child.anchoredPosition;
            anchored[axis] = axis == 0
                ? pos + child.sizeDelta[axis] * child.pivot[axis]
                : -pos - child.sizeDelta[axis] * (1f - child.pivot[axis]);
            child.anchoredPosition = anchored;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        protected void SetChildrenAlongAxis(int axis)
        {
            float pos = axis == 0 ? padding.left : padding.top;
            foreach (RectTransform child in rectChildren)
            {
                SetChildAlongAxis(child, axis, pos);
                SetChildAlongAxis(child, 1 - axis, axis == 0 ? padding.top : padding.left);
                pos += child.sizeDelta[axis] + spacing;
            }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void SetLayout()
        {
            SetChildrenAlongAxis(1);
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void SetLayout()
        {
            SetChildrenAlongAxis(0);
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        protected override void SetLayout()
        {
            List<RectTransform> children = rectChildren;
            int columns;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                columns = m_ConstraintCount;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                columns = Mathf.CeilToInt(children.Count / (float)m_ConstraintCount - 0.001f);
            }
            else
            {
                float width = ((RectTransform)transform).rect.width;
                columns = Mathf.FloorToInt((width - padding.left - padding.right + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x));
            }
            columns = Mathf.Max(1, columns);
            // Cells always fill row by row from the upper-left corner. Unity's GridLayoutGroup
            // also honours startCorner, startAxis and childAlignment, which can shift or reverse
            // the block.
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform child = children[i];
                child.sizeDelta = m_CellSize;
                SetChildAlongAxis(child, 0, padding.left + (m_CellSize.x + m_Spacing.x) * (i % columns));
                SetChildAlongAxis(child, 1, padding.top + (m_CellSize.y + m_Spacing.y) * (i / columns));
            }
        }
    }

    /// <summary>
    /// ContentSizeFitter has an empty body and never resizes its RectTransform, unlike Unity's,
    /// which sets the size to the content's preferred or minimum size.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : EventSystems.UIBehaviour
    {
    }
}
