/*
 * Wraps a shared interstitial instance for the AdFullScreenHandler lifecycle. The first
 * DoPreLoadAd binds this handler to the TSingleton instance and keeps it, and readiness and
 * showing then go through that instance. Its IInterstitialHandler callbacks carry no arguments
 * except the load-failure message. They are forwarded to the base Handle* methods: a shown ad
 * counts as rewarded, and a failed or closed ad counts as closed.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Ixberex
{
    /// <summary>
    /// Mintegral 中插
    /// </summary>
    public class MintegralInterstitialHandler :  AdFullScreenHandler, 
        MintegralInterstitialInstance.IInterstitialHandler
    {
        protected bool m_HasInit = false;
        private int m_CallbackIndex = -1;
        private bool m_IsAdReady = false;
        private bool m_IsShowing = false;
        /// <summary>
        /// Holds the shared instance after a successful Bind; stays null if binding was refused.
        /// </summary>
        private MintegralInterstitialInstance m_Instance;
        public MintegralInterstitialHandler():base()
        {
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

        public override bool isInstanceAd
        {
            get
            {
                return true;
            }
        }
        protected override bool DoPreLoadAd()
        {
            if (m_Instance == null)
            {
                if (TSingleton<MintegralInterstitialInstance>.S.Bind(this))
                {
                    m_Instance = TSingleton<MintegralInterstitialInstance>.S;
                    return m_Instance.PreLoadAd();
                }
                // A refused Bind returns false without caching, leaving m_Instance null so the
                // next preload retries the bind.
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
                // The reported value is the ecpm for a single impression; for example, an ecpm of
                // 1.2 becomes 0.0012.
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent(DataAnalysisDefine.AF_AD_SHOW, m_Config.ecpm/1000f, null, m_AfDataDic);
            }
            // True only when the state is Showing, which this call may not have set if DoShowAd
            // failed.
            return m_AdState == AdState.Showing;
        }

        protected override bool DoShowAd()
        {
            if (m_Instance == null)
                return false;

            return m_Instance.ShowAd();
        }

        public void OnInterstitialLoaded()
        {
            HandleOnAdLoaded();
        }
        public void OnInterstitialFailed2Load(string msg)
        {
            HandleOnAdFailedToLoad(msg);
        }
        /// <summary>
        /// Being shown is enough to trigger the rewarded handler; no separate completion callback
        /// is involved.
        /// </summary>
        public void OnInterstitialShown()
        {
            HandleOnAdRewarded();
        }
        public void OnInterstitialFailed()
        {
            HandleOnAdClosed();
        }
        public void OnInterstitialClose()
        {
            HandleOnAdClosed();
        }
        public void OnInterstitialClicked()
        {
            HandleOnAdClick();
        }
        public TDAdConfig GetAdConfig()
        {
            return m_Config;
        }
    } // class MintegralInterstitialHandler
}
