/*
 * Adapts a shared interactive-ad instance to the AdFullScreenHandler lifecycle. Preloading binds
 * this handler to the TSingleton instance and caches it. Readiness and showing are then delegated
 * to that instance, and DoCleanAd unbinds it so a later preload binds again. Instance callbacks
 * are forwarded to the base Handle* methods: a completed show counts as rewarded, and a failed
 * show or a dismissal counts as closed.
 */
using UnityEngine;
using Ixberex;

namespace Ixberex
{
    public class MintegralInterActiveHandler :  AdFullScreenHandler, 
    MintegralInterActiveInstance.IInterActiveHandler
    {
        private MintegralInterActiveInstance m_Instance;
        public MintegralInterActiveHandler():base()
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
                // On a false Bind nothing is cached, so the next preload tries to bind again.
                if (TSingleton<MintegralInterActiveInstance>.S.Bind(this))
                {                    
                    m_Instance = TSingleton<MintegralInterActiveInstance>.S;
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
                // Logs ecpm divided by 1000 as the per-show value: an ecpm of 2.5 is logged as
                // 0.0025.
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent(DataAnalysisDefine.AF_AD_SHOW, m_Config.ecpm/1000f, null, m_AfDataDic);
                m_AdState = AdState.Showing;
            }
            // Reads the state rather than the DoShowAd result, so a failed show returns true only
            // if the state was already Showing.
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
                // Unbind has to run before the field is nulled, because afterwards no reference is
                // left to detach this handler from.
                m_Instance.UnBind(this);
                m_Instance = null;
            }
        }
        #region IInterActiveHandler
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
        public void OnInterActiveClicked(string unid)
        {            
            HandleOnAdClick();
        }
        /// <summary>
        /// Left empty; the base class learns of a finished load only through OnLoadedEvent.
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
