// Stands in for QuickEngine (shipped with DoozyUI): its RectTransform extension that sets a height.
using UnityEngine;

namespace QuickEngine.Extensions
{
    public static class RectTransformExtensions
    {
        public static void SetHeight(this RectTransform rectTransform, float height)
        {
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }
    }
}
