using System;

namespace Ixberex
{
    /// <summary>
    /// A handler of a full-screen ad (rewarded video, interstitial). A show started with
    /// ShowAd(onAdClosed) reports, when the ad closes, whether it rewarded; then the next ad loads.
    /// </summary>
    public abstract class AdFullScreenHandler : AdHandler
    {
        private Action<bool> m_OnAdClosed;

        /// <summary>
        /// False, and no callback, when the ad cannot be shown now.
        /// </summary>
        public bool ShowAd(Action<bool> onAdClosed)
        {
            m_IsRewarded = false;
            m_OnAdClosed = onAdClosed;
            if (ShowAd())
            {
                return true;
            }
            m_OnAdClosed = null;
            return false;
        }

        protected override void OnAdClosed(bool isRewarded)
        {
            m_AdState = AdState.None;
            Action<bool> onAdClosed = m_OnAdClosed;
            m_OnAdClosed = null;
            if (onAdClosed != null)
            {
                onAdClosed(isRewarded);
            }
            PreLoadAd();
        }
    }
}
