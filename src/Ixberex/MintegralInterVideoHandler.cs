/*
 * Connects a shared interstitial-video instance, reached through TSingleton, to the
 * AdFullScreenHandler lifecycle. DoPreLoadAd binds and caches the instance on first use, and
 * isAdReady and DoShowAd forward to it. DoCleanAd unbinds the instance and clears the field. The
 * IInterVideoHandler callbacks turn its events into base-class calls for load, load failure, click
 * and close, and a completed show is reported as rewarded.
 */
using UnityEngine;
using Ixberex;

namespace Ixberex
{
    public class MintegralInterVideoHandler :  AdFullScreenHandler, 
    MintegralInterVideoInstance.IInterVideoHandler
    {
        /// <summary>
        /// Set only after Bind succeeds; while it is null the handler is never ready and cannot
        /// show.
        /// </summary>
        private MintegralInterVideoInstance m_Instance;
        public MintegralInterVideoHandler():base()
        {
        }
       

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
                if (TSingleton<MintegralInterVideoInstance>.S.Bind(this))
                {
                    m_Instance = TSingleton<MintegralInterVideoInstance>.S;
                    return m_Instance.PreLoadAd();
                }
                return false;
            }
            else
            {
                // The instance is already bound, so preloading goes straight to it without binding
                // a second time.
                return m_Instance.PreLoadAd();
            }
        }

        public override bool ShowAd()
        {
            if (!isAdReady)
                return false;

            if (DoShowAd())
            {
                // The state is set before the analytics event. The return value is then read back
                // from m_AdState, so an earlier Showing state also yields true when DoShowAd
                // fails.
                m_AdState = AdState.Showing;
                // With an ecpm of 4, the logged value is 4 / 1000f = 0.004.
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent(DataAnalysisDefine.AF_AD_SHOW, m_Config.ecpm / 1000f,null, m_AfDataDic);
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
        #region IInterVideoHandler
        public void OnLoadFailedEvent(string msg)
        {
            HandleOnAdFailedToLoad(msg);
        }
        public void OnShownEvent(string msg)
        {
            HandleOnAdRewarded();
        }
        public void OnShownFailedEvent(string msg)
        {
            HandleOnAdClosed();
        }
        public void OnDismissedEvent(string msg)
        {            
            HandleOnAdClosed();
        }
        public void OnInterstitialClicked(string unid)
        {            
            HandleOnAdClick();
        }
        /// <summary>
        /// Does nothing; OnLoadedEvent is the callback that reports the load to the base class.
        /// </summary>
        public void OnLoadSuccessEvent(string adunitID)
        {
        }
        public void OnLoadedEvent(string adUnitID)
        {
            HandleOnAdLoaded();
        }
        #endregion
    }
}
