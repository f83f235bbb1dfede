/*
 * Lets one handler at a time use Mintegral's interactive-ad calls. The handler binds first;
 * PreLoadAd subscribes to MintegralManager's events on its first call with a handler bound, then
 * requests that handler's unit. Each event is passed to the bound handler without comparing unit
 * ids, and dropped when none is bound. Readiness is asked of the SDK each time rather than stored
 * here.
 */
namespace Ixberex
{
    /// <summary>
    /// Shared object that passes Mintegral interactive-ad events to the one bound handler. The
    /// ad unit comes from that handler's ad config.
    /// </summary>
    public class MintegralInterActiveInstance : TSingleton<MintegralInterActiveInstance>
    {
        public interface IInterActiveHandler
        {
            void OnLoadFailedEvent(string msg);
            void OnShownEvent(string msg);
            void OnShownFailedEvent(string msg);
            void OnDismissedEvent(string msg);
            void OnInterActiveClicked(string unid);
            void OnLoadSuccessEvent(string adunitID);
            void OnLoadedEvent(string adUnitID);
            TDAdConfig GetAdConfig();
        }

        private IInterActiveHandler m_Handler;
        private bool m_HasInit;

        public bool isAdReady
        {
            get
            {
                if (m_Handler == null)
                {
                    return false;
                }
                return Mintegral.isInterActiveReady(m_Handler.GetAdConfig().unitID);
            }
        }

        /// <summary>
        /// First come wins: while a handler is bound, every other Bind, even by that same handler,
        /// returns false.
        /// </summary>
        public bool Bind(IInterActiveHandler handler)
        {
            if (m_Handler != null)
            {
                return false;
            }
            m_Handler = handler;
            return true;
        }

        public void UnBind(IInterActiveHandler handler)
        {
            // Only the bound handler can unbind itself; any other call changes nothing.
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
            // True means only that the show was requested; whether it appeared arrives later
            // through the shown or shown-failed events.
            Mintegral.showInterActiveAd(m_Handler.GetAdConfig().unitID);
            return true;
        }

        public bool PreLoadAd()
        {
            if (m_Handler == null)
            {
                return false;
            }
            // Subscriptions are made once and never removed, so they keep serving whichever
            // handler is bound later.
            if (!m_HasInit)
            {
                m_HasInit = true;
                MintegralManager.onInterActiveLoadSuccessEvent += OnInterActiveLoadSuccessEvent;
                MintegralManager.onInterActiveMaterialLoadSuccessEvent += OnInterActiveMaterialLoadSuccessEvent;
                MintegralManager.onInterActiveFailedEvent += OnInterActiveFailedEvent;
                MintegralManager.onInterActiveShownEvent += OnInterActiveShownEvent;
                MintegralManager.onInterActiveShownFailedEvent += OnInterActiveShownFailedEvent;
                MintegralManager.onInterActiveClickedEvent += OnInterActiveClickedEvent;
                MintegralManager.onInterActiveDismissedEvent += OnInterActiveDismissedEvent;
            }
            // A unit that is already ready is not requested again, and false tells the caller that
            // no request started.
            if (isAdReady)
            {
                return false;
            }
            Mintegral.requestInterActiveAd(m_Handler.GetAdConfig().unitID);
            return true;
        }

        private void OnInterActiveLoadSuccessEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                // The load-success event goes to OnLoadSuccessEvent, while the material-loaded
                // event goes to OnLoadedEvent.
                m_Handler.OnLoadSuccessEvent(adUnitId);
            }
        }

        private void OnInterActiveMaterialLoadSuccessEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnLoadedEvent(adUnitId);
            }
        }

        private void OnInterActiveFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnLoadFailedEvent(errorMsg);
            }
        }

        private void OnInterActiveShownEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnShownEvent(adUnitId);
            }
        }

        private void OnInterActiveShownFailedEvent(string errorMsg)
        {
            if (m_Handler != null)
            {
                m_Handler.OnShownFailedEvent(errorMsg);
            }
        }

        private void OnInterActiveClickedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnInterActiveClicked(adUnitId);
            }
        }

        private void OnInterActiveDismissedEvent(string adUnitId)
        {
            if (m_Handler != null)
            {
                m_Handler.OnDismissedEvent(adUnitId);
            }
        }
    }
}
