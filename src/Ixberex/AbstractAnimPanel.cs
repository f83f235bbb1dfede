using System.Collections;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel that animates in and out. Each animation takes ANIM_DURATION of game time:
    /// OnPanelShowComplete follows an open, and HideSelfWithAnim runs OnPanelHideBegin, then
    /// OnPanelHideComplete (where panels close themselves).
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        public const float ANIM_DURATION = 0.2f;

        private bool m_IsHiding;

        public void HideSelfWithAnim()
        {
            if (m_IsHiding)
            {
                return;
            }
            m_IsHiding = true;
            OnPanelHideBegin();
            StartCoroutine(PlayHideAnim());
        }

        protected virtual void OnPanelShowComplete()
        {
        }

        protected virtual void OnPanelHideBegin()
        {
        }

        protected virtual void OnPanelHideComplete()
        {
        }

        internal override void BeginShow()
        {
            m_IsHiding = false;
            StartCoroutine(PlayShowAnim());
        }

        private IEnumerator PlayShowAnim()
        {
            yield return new WaitForSeconds(ANIM_DURATION);
            if (!m_IsHiding)
            {
                OnPanelShowComplete();
            }
        }

        private IEnumerator PlayHideAnim()
        {
            yield return new WaitForSeconds(ANIM_DURATION);
            OnPanelHideComplete();
        }
    }
}
