using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Stacks the active children of its transform from the top down: each child's local y is
    /// minus the heights (RectTransform sizeDelta.y) and spacings above it; x is kept.
    /// </summary>
    public class VerticalLayout : MonoBehaviour
    {
        [SerializeField]
        private float m_Spacing;

        public void BuildChild()
        {
            float top = 0;
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }

                Vector3 pos = child.localPosition;
                child.localPosition = new Vector3(pos.x, -top, pos.z);
                top += child.GetComponent<RectTransform>().sizeDelta.y + m_Spacing;
            }
        }
    }
}
