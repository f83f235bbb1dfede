/*
 * IronSource banner handler. On its first preload it subscribes to the static IronSource banner
 * events and forwards loaded, load-failed, clicked and screen-dismissed to the base handler. It
 * never issues a load call itself, and readiness comes from the base class. The events carry no
 * instance ID, so every banner event is handled here.
 */
using UnityEngine;
namespace Ixberex
{
    public class IronSourceBannerHandler : AdBannerHandler
    {
        private bool m_HasInit;

        public override bool isAdReady
        {
            get
            {
                return base.isAdReady;
            }
        }

        protected override bool DoPreLoadAd()
        {
            if (!m_HasInit)
            {
                m_HasInit = true;

                IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
                IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
                IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;

                IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
                IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
                IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
            }
            // Returns true on every call, including the ones after the first.
            return true;
        }

        void BannerAdClickedEvent()
        {
            HandleOnAdClick();
        }

        /// <summary>
        /// The presented and left-application events are received but do nothing.
        /// </summary>
        void BannerAdScreenPresentedEvent()
        {
        }

        void BannerAdScreenDismissedEvent()
        {
            HandleOnAdClosed();
        }

        void BannerAdLeftApplicationEvent()
        {
        }

        void BannerAdLoadFailedEvent(IronSourceError error)
        {
            HandleOnAdFailedToLoad(error.getDescription());
        }

        void BannerAdLoadedEvent()
        {
            HandleOnAdLoaded();
        }
    }
}
