/*
 * IronSource demand-only interstitial handler keyed by m_Config.unitID. The first preload
 * subscribes to the static demand-only events; after that, every preload asks the SDK for
 * readiness and loads only when nothing is ready. Each event handler ignores the call when there
 * is no config or the instance ID differs, so several handlers can share the events. Readiness is
 * queried from the SDK each time and not cached here.
 */
using UnityEngine;
namespace Ixberex
{
    public class IronSourceInterstitialHandler : AdFullScreenHandler
    {
        protected bool m_HasInit;

        public override bool isAdReady
        {
            get
            {
                if (m_Config == null) return false;
                return IronSource.Agent.isISDemandOnlyInterstitialReady(m_Config.unitID);
            }
        }

        protected override bool DoPreLoadAd()
        {
            if (!m_HasInit)
            {
                m_HasInit = true;

                IronSourceEvents.onInterstitialAdReadyDemandOnlyEvent += InterstitialAdReadyDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdLoadFailedDemandOnlyEvent += InterstitialAdLoadFailedDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdShowSucceededDemandOnlyEvent += InterstitialAdShowSucceededDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdShowFailedDemandOnlyEvent += InterstitialAdShowFailedDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdClickedDemandOnlyEvent += InterstitialAdClickedDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdOpenedDemandOnlyEvent += InterstitialAdOpenedDemandOnlyEvent;
                IronSourceEvents.onInterstitialAdClosedDemandOnlyEvent += InterstitialAdClosedDemandOnlyEvent;
            }

            // Returning false when an ad is already loaded avoids a second load for the same
            // instance.
            if (isAdReady) return false;

            IronSource.Agent.loadISDemandOnlyInterstitial(m_Config.unitID);
            return true;
        }

        void InterstitialAdReadyDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdLoaded();
        }
        void InterstitialAdLoadFailedDemandOnlyEvent(string instanceID, IronSourceError error)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            // A null error still produces a failure, with a fixed message in place of the
            // description.
            string errMsg = error == null ? "Ad Load Failed instanceID with unknown error" : error.getDescription();
            HandleOnAdFailedToLoad(errMsg);
        }
        /// <summary>
        /// A successful show is reported as rewarded; the closed notification comes later from the
        /// closed event.
        /// </summary>
        void InterstitialAdShowSucceededDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdRewarded();
        }
        /// <summary>
        /// A failed show is reported to the base handler as closed rather than as a load failure.
        /// </summary>
        void InterstitialAdShowFailedDemandOnlyEvent(string instanceID, IronSourceError error)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdClosed();
        }
        void InterstitialAdClickedDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdClick();
        }
        void InterstitialAdOpenedDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdOpened();
        }
        void InterstitialAdClosedDemandOnlyEvent(string instanceID)
        {
            if (m_Config == null || instanceID != m_Config.unitID) return;
            HandleOnAdClosed();
        }
        protected override bool DoShowAd()
        {
            // Always returns true; whether the show worked arrives later through the events above.
            IronSource.Agent.showISDemandOnlyInterstitial(m_Config.unitID);
            return true;
        }
    }
}
