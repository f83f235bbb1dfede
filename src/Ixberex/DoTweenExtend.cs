using DG.Tweening;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Tweens that DOTween does not offer itself.
    /// </summary>
    public static class DoTweenExtend
    {
        /// <summary>
        /// Scrolls the view to the vertical normalized position endValue (0 bottom, 1 top) over
        /// duration seconds.
        /// </summary>
        public static Tweener DoScrollVertical(ScrollRect scrollRect, float endValue, float duration)
        {
            Log.i(string.Format("DoScrollVertical: {0} to {1} in {2} s", scrollRect.name, endValue, duration));
            return DOTween.To(() => scrollRect.verticalNormalizedPosition, x => scrollRect.verticalNormalizedPosition = x, endValue, duration);
        }
    }
}
