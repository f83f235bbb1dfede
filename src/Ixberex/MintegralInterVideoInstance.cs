/*
 * Lets one handler at a time use Mintegral's interstitial-video calls. A handler must bind before
 * anything happens; the first PreLoadAd with a handler bound subscribes to MintegralManager's
 * interstitial-video events, then requests that handler's unit. Events reach the bound handler
 * whatever unit id they carry, and are dropped while nothing is bound. Readiness always comes from
 * the SDK, never from stored state.
 */
namespace Ixberex
{
    /// <summary>
    /// Shared object that passes Mintegral interstitial-video events to the one bound handler. The
    /// ad unit comes from that handler's ad config.
    /// </summary>
    public class MintegralInterVideoInstance : TSingleton<MintegralInterVideoInstance>
    {
        public interface IInterVideoHandler
        {
            void OnLoadFailedEvent(string msg);
            void OnShownEvent(string msg);
            void OnShownFailedEvent(string msg);
            void OnDismissedEvent(string msg);
            void OnInterstitialClicked(string unid);
            void OnLoadSuccessEvent(string adunitID);
            void OnLoadedEvent(string adUnitID);
            TDAdConfig GetAdConfig();
        }

        private IInterVideoHandler m_Handler;
        private bool m_HasInit;

        public bool isAdReady
        {
            get
            {
                if (m_Handler == null)
                {
                    return false;
                }
                return Mintegral.isInterstitialVideoReady(m_Handler.GetAdConfig().unitID);
            }
        }

        /// <summary>
        /// Only one handler can hold the instance; a second Bind, including a repeat by the bound
        /// handler, returns false.
        /// </summary>
        public bool Bind(IInterVideoHandler handler)
        {
            if (m_Handler != null)
            {
                return false;
            }
            m_Handler = handler;
            return true;
        }

        public void UnBind(IInterVideoHandler handler)
        {
            // An UnBind by any handler other than the bound one changes nothing.
            if (m_Handler == handler)
            {
                m_Handler = null;
            }
        }

        public bool ShowAd()
        {
            if (!isAdReady)
            {
                return false;
            }
            // Returning true confirms only the request; the result comes back through the shown or
            // shown-failed events.
            Mintegral.showInterstitialVideo(m_Handler.GetAdConfig().unitID);
            return true;
        }

        public bool PreLoadAd()
        {
            if (m_Handler == null)
            {
                return false;
            }
            // Event subscriptions happen once, on the first preload with a bound handler, and stay
            // for later binds too.
            if (!m_HasInit)
            {
                m_HasInit = true;
                MintegralManager.onInterstitialVideoLoadSuccessEvent += OnInterstitialVideoLoadSuccessEvent;
                MintegralManager.onInterstitialVideoLoadedEvent += OnInterstitialVideoLoadedEvent;
                MintegralManager.onInterstitialVideoFailedEvent += OnInterstitialVideoFailedEvent;
                MintegralManager.onInterstitialVideoShownEvent += OnInterstitialVideoShownEvent;
                MintegralManager.onInterstitialVideoShownFailedEvent += OnInterstitialVideoShownFailedEvent;
                MintegralManager.onInterstitialVideoClickedEvent += OnInterstitialVideoClickedEvent;
                MintegralManager.onInterstitialVideoDismissedEvent += OnInterstitialVideoDismissedEvent;
            }
            // A ready unit is not requested again; false means no request was started.
            if (isAdReady)
            {
                return false;
            }
            Mintegral.requestInterstitialVideo(m_Handler.GetAdConfig().unitID);
            return true;
        }

        private void OnInterstitialVideoLoadSuccessEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                // The load-success event maps to OnLoadSuccessEvent, and the separate loaded event
                // to OnLoadedEvent.
                m_Handler.OnLoadSuccessEvent(adUnitId);
            }
        }

        private void OnInterstitialVideoLoadedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnLoadedEvent(adUnitId);
            }
        }

        private void OnInterstitialVideoFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnLoadFailedEvent(errorMsg);
            }
        }

        private void OnInterstitialVideoShownEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnShownEvent(adUnitId);
            }
        }

        private void OnInterstitialVideoShownFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnShownFailedEvent(errorMsg);
            }
        }

        private void OnInterstitialVideoClickedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterstitialClicked(adUnitId);
            }
        }

        private void OnInterstitialVideoDismissedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnDismissedEvent(adUnitId);
            }
        }
    }
}
