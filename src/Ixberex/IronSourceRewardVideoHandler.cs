/*
 * IronSource demand-only rewarded-video handler keyed by m_Config.unitID. Preloading subscribes to
 * the static demand-only events once and issues no load call; loaded and failed states arrive
 * through the availability-changed event. ShowAd is overridden to check the SDK's availability,
 * start the video, record two analytics events valued from the config ecpm, and set the state to
 * Showing. All event handlers drop events that come with no config or a different instance ID.
 */
using UnityEngine;
namespace Ixberex
{
    public class IronSourceRewardVideoHandler : AdFullScreenHandler
    {
        protected bool m_HasInit;

        public override bool isAdReady
        {
            get
            {
                if (m_Config == null) return false;
                return IronSource.Agent.isISDemandOnlyRewardedVideoAvailable(m_Config.unitID);
            }
        }
        
        protected override bool DoPreLoadAd()
        {
            Log.i("IronSourceRewardVideoHandler load reward judge :start" + m_Config.id);
            if (!m_HasInit)
            {
                m_HasInit = true;

                IronSourceEvents.onRewardedVideoAdOpenedDemandOnlyEvent += RewardedVideoAdOpenedDemandOnlyEvent;
                IronSourceEvents.onRewardedVideoAdClosedDemandOnlyEvent += RewardedVideoAdClosedDemandOnlyEvent;
                IronSourceEvents.onRewardedVideoAvailabilityChangedDemandOnlyEvent += RewardedVideoAvailabilityChangedDemandOnlyEvent;
                IronSourceEvents.onRewardedVideoAdRewardedDemandOnlyEvent += RewardedVideoAdRewardedDemandOnlyEvent;
                IronSourceEvents.onRewardedVideoAdShowFailedDemandOnlyEvent += RewardedVideoAdShowFailedDemandOnlyEvent;
                IronSourceEvents.onRewardedVideoAdClickedDemandOnlyEvent += RewardedVideoAdClickedDemandOnlyEvent;
            }
            Log.i("IronSourceRewardVideoHandler load reward end :false");
            return true;
        }

        public override bool ShowAd()
        {
            // isAdReady asks the SDK directly, so an unavailable video returns false before any
            // analytics is sent.
            if (!isAdReady) return false;

            if (DoShowAd())
            {
                // Both events carry ecpm divided by 1000 as a float, so an ecpm of 5 sends 0.005;
                // the second event also passes m_AfDataDic.
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent("AD-Value", m_Config.ecpm / 1000f, null, null);
                TMonoSingleton<DataAnalysisMgr>.S.CustomValueEvent(DataAnalysisDefine.AF_AD_SHOW, m_Config.ecpm / 1000f, null, m_AfDataDic);
                m_AdState = AdState.Showing;
            }

            // DoShowAd here always returns true, so a ready video always ends in the Showing
            // state.
            return m_AdState == AdState.Showing;
        }

        void RewardedVideoAvailabilityChangedDemandOnlyEvent(string instanceID, bool available)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            // One event covers both outcomes: true maps to loaded, and false to a load failure
            // that names the unit ID.
            if (available)
            {
                HandleOnAdLoaded();
            }
            else
            {
                HandleOnAdFailedToLoad("IronSource Ad Load Failed " + m_Config.unitID);
            }
        }

        void RewardedVideoAdRewardedDemandOnlyEvent(string instanceID, IronSourcePlacement placement)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            // The reward comes only from this event, separate from the opened and closed events.
            HandleOnAdRewarded();
        }
        void RewardedVideoAdShowFailedDemandOnlyEvent(string instanceID, IronSourceError error)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;

            // A show failure is reported as closed, the same as a normal close.
            HandleOnAdClosed();
        }
        void RewardedVideoAdClickedDemandOnlyEvent(string instanceID, IronSourcePlacement placement)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;

            HandleOnAdClick();
        }
        void RewardedVideoAdClosedDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdClosed();
        }
        void RewardedVideoAdOpenedDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdOpened();
        }

        void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
        {
            HandleOnAdClick();
        }

        protected override bool DoShowAd()
        {
            IronSource.Agent.showISDemandOnlyRewardedVideo(m_Config.unitID);

            return true;
        }
    }
}
