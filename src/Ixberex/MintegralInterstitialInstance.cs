/*
 * Wraps the Mintegral interstitial calls for one bound handler: Bind stores it, PreLoadAd
 * subscribes to MintegralManager's six interstitial events on its first call and requests an ad,
 * isAdReady and ShowAd check and show the unit named in the handler's config, and each event
 * callback forwards to the handler. Bind must come before PreLoadAd, otherwise no request is sent
 * and no events are subscribed.
 */
namespace Ixberex
{
    /// <summary>
    /// Shared object that passes Mintegral interstitial events to the one bound handler. The ad
    /// unit comes from that handler's ad config.
    /// </summary>
    public class MintegralInterstitialInstance : TSingleton<MintegralInterstitialInstance>
    {
        public interface IInterstitialHandler
        {
            void OnInterstitialLoaded();
            void OnInterstitialFailed2Load(string msg);
            void OnInterstitialShown();
            void OnInterstitialFailed();
            void OnInterstitialClose();
            void OnInterstitialClicked();
            TDAdConfig GetAdConfig();
        }

        /// <summary>
        /// Set once by Bind and not cleared in this class; every request, check and show reads the
        /// unit id from its GetAdConfig at the moment of the call.
        /// </summary>
        private IInterstitialHandler m_Handler;
        /// <summary>
        /// Guards the event subscriptions so repeated PreLoadAd calls add each forwarder only once;
        /// without it every call would forward each event one more time.
        /// </summary>
        private bool m_HasInit;

        public bool isAdReady
        {
            get
            {
                // False without a bound handler, which ShowAd relies on before it reads m_Handler.
                if (m_Handler == null)
                {
                    return false;
                }
                return Mintegral.isInterstitialAdReady(m_Handler.GetAdConfig().unitID);
            }
        }

        public bool Bind(IInterstitialHandler handler)
        {
            // The first handler wins: a second Bind returns false and leaves the first one bound.
            if (m_Handler != null)
            {
                return false;
            }
            m_Handler = handler;
            return true;
        }

        public bool ShowAd()
        {
            // Nothing is shown, and false is returned, when no handler is bound or the unit has no
            // loaded ad.
            if (!isAdReady)
            {
                return false;
            }
            Mintegral.showInterstitialAd(m_Handler.GetAdConfig().unitID);
            return true;
        }

        public bool PreLoadAd()
        {
            if (m_Handler == null)
            {
                return false;
            }
            // The subscription happens here, not in Bind, so events are only forwarded after the
            // first preload.
            if (!m_HasInit)
            {
                m_HasInit = true;
                MintegralManager.onInterstitialLoadedEvent += OnInterstitialLoadedEvent;
                MintegralManager.onInterstitialFailedEvent += OnInterstitialFailedEvent;
                MintegralManager.onInterstitialShownEvent += OnInterstitialShownEvent;
                MintegralManager.onInterstitialShownFailedEvent += OnInterstitialShownFailedEvent;
                MintegralManager.onInterstitialClickedEvent += OnInterstitialClickedEvent;
                MintegralManager.onInterstitialDismissedEvent += OnInterstitialDismissedEvent;
            }
            // An ad that is already loaded is not requested again; false then means no request was
            // sent, not that loading failed.
            if (isAdReady)
            {
                return false;
            }
            Mintegral.requestInterstitialAd(m_Handler.GetAdConfig().unitID);
            return true;
        }

        /// <summary>
        /// Each forwarder passes the event on whatever unit id it carries; the argument is not
        /// compared with the handler's unit.
        /// </summary>
        private void OnInterstitialLoadedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialLoaded();
            }
        }

        private void OnInterstitialFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialFailed2Load(errorMsg);
            }
        }

        private void OnInterstitialShownEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialShown();
            }
        }

        /// <summary>
        /// The show-failure message is dropped, so the handler only learns that showing failed.
        /// </summary>
        private void OnInterstitialShownFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialFailed();
            }
        }

        private void OnInterstitialClickedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialClicked();
            }
        }

        private void OnInterstitialDismissedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialClose();
            }
        }
    }
}
