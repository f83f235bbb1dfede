// Stands in for UnityEngine.RectTransform: every object here carries one. The anchored position is the
// local position; the size comes from sizeDelta and the anchors' share of the parent's size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Unity's Edge also has Bottom = 3, which is absent here, so every vertical inset in this
        /// stub is measured from the top edge.
        /// </summary>
        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta;
                RectTransform parentRect = parent as RectTransform;
                if (parentRect != null)
                {
                    Rect parentArea = parentRect.rect;
                    size.x += (m_AnchorMax.x - m_AnchorMin.x) * parentArea.width;
                    size.y += (m_AnchorMax.y - m_AnchorMin.y) * parentArea.height;
                }
                return new Rect(size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 delta = m_SizeDelta;
            float parentSize = 0f;
            RectTransform parentRect = parent as RectTransform;
            if (parentRect != null)
            {
                parentSize = axis == Axis.Horizontal ? parentRect.rect.width : parentRect.rect.height;
            }
            if (axis == Axis.Horizontal)
            {
                delta.x = size - parentSize * (m_AnchorMax.x - m_AnchorMin.x);
            }
            else
            {
                delta.y = size - parentSize * (m_AnchorMax.y - m_AnchorMin.y);
            }
            m_SizeDelta = delta;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool horizontal = edge == Edge.Left || edge == Edge.Right;
            bool fromEnd = edge == Edge.Top || edge == Edge.Right;
            float anchor = fromEnd ? 1f : 0f;
            int axis = horizontal ? 0 : 1;
            Vector2 min = m_AnchorMin;
            Vector2 max = m_AnchorMax;
            Vector2 delta = m_SizeDelta;
            Vector2 position = anchoredPosition;
            min[axis] = anchor;
            max[axis] = anchor;
            delta[axis] = size;
            position[axis] = fromEnd ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis];
            m_AnchorMin = min;
            m_AnchorMax = max;
            m_SizeDelta = delta;
            anchoredPosition = position;
        }
    }
}
