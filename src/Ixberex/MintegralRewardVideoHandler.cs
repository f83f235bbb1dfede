/*
 * Ties a shared rewarded-video instance to the AdFullScreenHandler lifecycle; unlike the other
 * handlers, it takes the instance from TMonoSingleton. DoPreLoadAd binds this handler on first use
 * and caches the instance, isAdReady and DoShowAd delegate to it, and DoCleanAd unbinds it and
 * clears the reference. Callbacks from the instance drive the base class: load success, load
 * failure, click, a shown ad as rewarded, and a failed show or a close as closed.
 */
using UnityEngine;
using Ixberex;

namespace Ixberex
{
    public class MintegralRewardVideoHandler : AdFullScreenHandler,
        MintegralRewardVideoInstance.IRewardVideoHandler
    {
        private MintegralRewardVideoInstance m_Instance;
        public override bool isInstanceAd
        {
            get
            {
                return true;
            }
        }

        public override bool isAdReady
        {
            get
            {
                if (m_Instance == null)
                    return false;

                return m_Instance.isAdReady;
            }
        }

        protected override bool DoPreLoadAd()
        {
            if (m_Instance == null)
            {
                // Bind returning false leaves m_Instance null, so isAdReady stays false and the
                // next preload tries again.
                if (TMonoSingleton<MintegralRewardVideoInstance>.S.Bind(this))
                {
                    m_Instance = TMonoSingleton<MintegralRewardVideoInstance>.S;
                    return m_Instance.PreLoadAd();
                }
                return false;
            }
            else
            {
                return m_Instance.PreLoadAd();
            }
        }

        public override bool ShowAd()
        {
            if (!isAdReady)
                return false;
            if (DoShowAd())
            {
                m_AdState = AdState.Showing;
                // The logged value is ecpm / 1000: an ecpm of 3 gives 0.003.
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent(DataAnalysisDefine.AF_AD_SHOW, m_Config.ecpm / 1000f, null, m_AfDataDic);
            }
            return m_AdState == AdState.Showing;
        }

        protected override bool DoShowAd()
        {
            if (m_Instance != null)
            {
                return m_Instance.ShowAd();
            }
            return false;
        }
        #region IRewardVideoHandler
        /// <summary>
        /// Here the success event reports the load and OnLoadedEvent stays empty, the reverse of
        /// the interactive and interstitial-video handlers.
        /// </summary>
        public void OnLoadSuccessEvent(string adUnitID)
        {
            HandleOnAdLoaded();
        }
        public void OnLoadedEvent(string adUnitID)
        {
        }
        public void OnFailedEvent(string errorMsg)
        {
            HandleOnAdFailedToLoad(errorMsg);
        }
        public void OnShownShowFailedEvent(string adUnitID)
        {
            Log.i("MintegralRewardVideoHandler  showFailed: " + adUnitID);
            HandleOnAdClosed();
        }
        public void OnShownEvent()
        {
            //先给奖励 再调用关闭广告播放
            Log.i("MintegralRewardVideoHandler  showFailed: success");
            HandleOnAdRewarded();
        }
        public void onClickedEvent(string adUnitID)
        {
            HandleOnAdClick();
        }
        /// <summary>
        /// The reward data is not read; rewarding happens only in OnShownEvent, so this callback
        /// only closes the ad.
        /// </summary>
        public void onClosedEvent(MintegralManager.MTGRewardData rewardData)
        {
            HandleOnAdClosed();
        }
        public TDAdConfig GetAdConfig()
        {
            return m_Config;
        }
        protected override void DoCleanAd()
        {
            if (m_Instance != null)
            {
                m_Instance.UnBind(this);
                m_Instance = null;
            }
        }
        #endregion // IVideoEventInterface
    }
}
