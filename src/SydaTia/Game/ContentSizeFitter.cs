using System;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Sets its own height (RectTransform sizeDelta.y) to reach the bottom of its lowest active
    /// child, children being placed top down from local y 0 as the layouts do. The width is kept.
    /// </summary>
    public class ContentSizeFitter : MonoBehaviour
    {
        public void BuildRect()
        {
            float height = 0;
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }

                float bottom = -child.localPosition.y + child.GetComponent<RectTransform>().sizeDelta.y;
                height = Math.Max(height, bottom);
            }

            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
        }
    }
}
