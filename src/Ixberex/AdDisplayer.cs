using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The panel (SDKUI.AdDisplayer) that covers the game while an ad of a placement shows, built
    /// with AdDisplayer.Builder()...Show(tag). It shows the ad through the placement's first ready
    /// handler and, when the ad closes, calls the result callback with (isShowSuccess,
    /// isRewardSuccess, rewardId = the placement id) and closes. With no ad ready it fails at once,
    /// or with SetForceShow(true) waits up to FORCE_WAIT_TIME seconds for one to load. A rewarded
    /// close adds one to the rewarded-video count (PlayerPrefs "Reward0") and lets
    /// CustomEventHelper send the retention events that count reaches.
    /// </summary>
    public class AdDisplayer : AbstractPanel
    {
        public const float FORCE_WAIT_TIME = 5f;

        public class AdDisplayerBuilder
        {
            private bool m_ForceShow;
            private Action<bool, bool, string> m_OnAdShowResult;
            private string m_PlacementID;

            public bool forceShow
            {
                get { return m_ForceShow; }
            }

            public Action<bool, bool, string> onAdShowResult
            {
                get { return m_OnAdShowResult; }
            }

            public string placementID
            {
                get { return m_PlacementID; }
            }

            public AdDisplayerBuilder SetForceShow(bool forceShow)
            {
                m_ForceShow = forceShow;
                return this;
            }

            public AdDisplayerBuilder SetOnAdShowResultCallback(Action<bool, bool, string> callback)
            {
                m_OnAdShowResult = callback;
                return this;
            }

            public AdDisplayerBuilder SetPlacementID(string placementID)
            {
                m_PlacementID = placementID;
                return this;
            }

            /// <summary>
            /// tag names the game's reason for the ad in the log.
            /// </summary>
            public void Show(string tag)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(SDKUI.AdDisplayer, null, this, tag);
            }
        }

        private AdDisplayerBuilder m_Builder;
        private string m_Tag;
        private AdFullScreenHandler m_Handler;
        private float m_WaitEndTime;

        public static AdDisplayerBuilder Builder()
        {
            return new AdDisplayerBuilder();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_Builder = args[0] as AdDisplayerBuilder;
            m_Tag = args[1] as string;
            m_Handler = null;
            m_WaitEndTime = Time.realtimeSinceStartup + (m_Builder.forceShow ? FORCE_WAIT_TIME : 0f);
            TryShowAd();
        }

        private void Update()
        {
            if (m_Builder != null && m_Handler == null)
            {
                TryShowAd();
            }
        }

        private void TryShowAd()
        {
            AdFullScreenHandler handler = TSingleton<AdsMgr>.S.GetReadyHandler(m_Builder.placementID) as AdFullScreenHandler;
            if (handler != null && handler.ShowAd(OnAdClosed))
            {
                m_Handler = handler;
                Log.i(string.Format("AdDisplayer: {0} shows {1} through {2} {3}", m_Tag, m_Builder.placementID, handler.GetType().Name, handler.adConfig.id));
                return;
            }
            if (Time.realtimeSinceStartup >= m_WaitEndTime)
            {
                Log.w(string.Format("AdDisplayer: {0}: no ad of {1} to show", m_Tag, m_Builder.placementID));
                Finish(false, false);
            }
        }

        private void OnAdClosed(bool isRewarded)
        {
            if (isRewarded)
            {
                PlayerPrefs.SetInt("Reward0", PlayerPrefs.GetInt("Reward0", 0) + 1);
                TSingleton<SydaTia.Game.CustomEventHelper>.S.OnShowADEnd();
            }
            Finish(true, isRewarded);
        }

        private void Finish(bool isShowSuccess, bool isRewardSuccess)
        {
            AdDisplayerBuilder builder = m_Builder;
            m_Builder = null;
            m_Handler = null;
            Log.i(string.Format("AdDisplayer: {0} ends, shown: {1}, rewarded: {2}", m_Tag, isShowSuccess, isRewardSuccess));
            CloseSelfPanel();
            if (builder.onAdShowResult != null)
            {
                builder.onAdShowResult(isShowSuccess, isRewardSuccess, builder.placementID);
            }
        }
    }
}
