/*
 * Keeps the state of one ad unit as the network's callbacks arrive. PreLoadAd moves it to Loading
 * and hands off to DoPreLoadAd; the HandleOnAd* methods move it to Loaded or Failed; ShowAd goes
 * ahead only from Loaded and then marks it Showing. InitHandler must run first, because the log
 * lines read m_Config. The reward flag set by a rewarded callback is read and cleared when the ad
 * closes.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// One ad unit (a TDAdConfig row) of one network serving one placement. Subclasses talk to the
    /// network's SDK in DoPreLoadAd/DoShowAd and report what it says through the HandleOnAd*
    /// methods, which keep m_AdState.
    /// </summary>
    public abstract class AdHandler
    {
        protected TDAdConfig m_Config;
        protected AdInterface m_AdInterface;
        protected AdState m_AdState = AdState.None;
        /// <summary>
        /// Filled by InitHandler with this unit's platform, unit id and placement id.
        /// </summary>
        protected Dictionary<string, string> m_AfDataDic = new Dictionary<string, string>();
        protected bool m_IsRewarded;

        public TDAdConfig adConfig
        {
            get { return m_Config; }
        }

        public AdState adState
        {
            get { return m_AdState; }
        }

        /// <summary>
        /// Subclasses may override this to ask the SDK instead of relying on m_AdState.
        /// </summary>
        public virtual bool isAdReady
        {
            get { return m_AdState == AdState.Loaded; }
        }

        /// <summary>
        /// True for handlers that share one SDK instance object (the Mintegral ones).
        /// </summary>
        public virtual bool isInstanceAd
        {
            get { return false; }
        }

        /// <summary>
        /// AdsMgr calls this right after creating the handler and before its first preload.
        /// </summary>
        public void InitHandler(TDAdConfig config, AdInterface adInterface)
        {
            m_Config = config;
            m_AdInterface = adInterface;
            m_AfDataDic["ad_platform"] = config.platform;
            m_AfDataDic["ad_unit"] = config.unitID;
            m_AfDataDic["placement"] = adInterface.placementID;
        }

        /// <summary>
        /// Asks the network for an ad; false when no request was started (already loaded, busy, or
        /// the network defers it).
        /// </summary>
        public bool PreLoadAd()
        {
            // No new request is started while an ad is on screen.
            if (m_AdState == AdState.Showing)
            {
                return false;
            }
            // If DoPreLoadAd starts nothing, the previous state comes back: a Loaded handler whose
            // network defers stays Loaded and ready. A state that a callback set during the call,
            // such as Failed, is kept instead.
            AdState lastState = m_AdState;
            m_AdState = AdState.Loading;
            if (DoPreLoadAd())
            {
                return true;
            }
            if (m_AdState == AdState.Loading)
            {
                m_AdState = lastState;
            }
            return false;
        }

        public virtual bool ShowAd()
        {
            if (!isAdReady)
            {
                return false;
            }
            // Showing is set only when DoShowAd accepts; otherwise the state stays as it was and
            // false is returned.
            if (DoShowAd())
            {
                m_AdState = AdState.Showing;
            }
            return m_AdState == AdState.Showing;
        }

        protected abstract bool DoPreLoadAd();

        protected abstract bool DoShowAd();

        protected virtual void DoCleanAd()
        {
        }

        protected virtual void OnAdClosed(bool isRewarded)
        {
        }

        protected void HandleOnAdLoaded()
        {
            Log.i(string.Format("AdHandler: {0} {1} loaded", GetType().Name, m_Config.id));
            m_AdState = AdState.Loaded;
        }

        protected void HandleOnAdFailedToLoad(string msg)
        {
            Log.w(string.Format("AdHandler: {0} {1} failed to load: {2}", GetType().Name, m_Config.id, msg));
            // A load failure reported while an ad is showing leaves the state at Showing.
            if (m_AdState != AdState.Showing)
            {
                m_AdState = AdState.Failed;
            }
        }

        protected void HandleOnAdOpened()
        {
            Log.i(string.Format("AdHandler: {0} {1} opened", GetType().Name, m_Config.id));
        }

        protected void HandleOnAdRewarded()
        {
            Log.i(string.Format("AdHandler: {0} {1} rewarded", GetType().Name, m_Config.id));
            m_IsRewarded = true;
        }

        protected void HandleOnAdClick()
        {
            Log.i(string.Format("AdHandler: {0} {1} clicked", GetType().Name, m_Config.id));
        }

        protected void HandleOnAdClosed()
        {
            Log.i(string.Format("AdHandler: {0} {1} closed, rewarded: {2}", GetType().Name, m_Config.id, m_IsRewarded));
            // The flag is cleared before OnAdClosed runs, so the next ad starts unrewarded.
            bool isRewarded = m_IsRewarded;
            m_IsRewarded = false;
            OnAdClosed(isRewarded);
        }
    }
}
