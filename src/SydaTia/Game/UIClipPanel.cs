/*
 * Panel that, when opened, passes a target UI element and two offsets to its child UIClipImage,
 * which draws the clip.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
	public class UIClipPanel : AbstractPanel
    {
        private UIClipImage m_ClipImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClipImage = GetComponentInChildren<UIClipImage>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The args must be, in this order, a Transform that has a RectTransform, a boxed float
            // and a Vector3. A wrong type makes the cast throw, and m_ClipImage must already be
            // set by OnUIInit.
            Transform itemTrans = (Transform)args[0];
            float yOffset = (float)args[1];
            Vector3 worldOffset = (Vector3)args[2];
            RectTransform itemImageTrans = itemTrans.GetComponent<RectTransform>();
            m_ClipImage.ShowClip(itemImageTrans, yOffset, worldOffset);
        }

    }
}
