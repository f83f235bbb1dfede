using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Places the active children of its transform in rows of m_ColumnCount cells, left to right
    /// and top down. Every cell has the size of the largest child.
    /// </summary>
    public class GrideLayout : MonoBehaviour
    {
        [SerializeField]
        private int m_ColumnCount = 1;

        [SerializeField]
        private float m_Spacing;

        public void BuildChild()
        {
            List<Transform> children = new List<Transform>();
            float cellWidth = 0;
            float cellHeight = 0;
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }

                Vector2 size = child.GetComponent<RectTransform>().sizeDelta;
                cellWidth = Math.Max(cellWidth, size.x);
                cellHeight = Math.Max(cellHeight, size.y);
                children.Add(child);
            }

            for (int i = 0; i < children.Count; ++i)
            {
                int column = i % m_ColumnCount;
                int row = i / m_ColumnCount;
                children[i].localPosition = new Vector3(column * (cellWidth + m_Spacing), -row * (cellHeight + m_Spacing), 0);
            }
        }
    }
}
