/*
 * Links one reward-video handler at a time to the Mintegral SDK through a scene singleton. A
 * handler must Bind first; until then isAdReady, ShowAd and PreLoadAd all return false. The first
 * PreLoadAd subscribes to the MintegralManager reward-video events. Each later event is passed to
 * whichever handler is bound when it arrives. Loading and showing always use the unit ID from the
 * bound handler's ad config.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;

namespace Ixberex
{
    public class MintegralRewardVideoInstance : TMonoSingleton<MintegralRewardVideoInstance>
    {
        /// <summary>
        /// These are the callbacks a bound handler receives, plus GetAdConfig, which supplies the
        /// unit ID for every ready check, load and show.
        /// </summary>
        public interface IRewardVideoHandler
        {
            void OnLoadSuccessEvent(string adUnitID);
            void OnLoadedEvent(string adUnitID);
            void OnFailedEvent(string errorMsg);
            void OnShownShowFailedEvent(string adUnitID);
            void OnShownEvent();
            void onClickedEvent(string adUnitID);
            void onClosedEvent(MintegralManager.MTGRewardData rewardData);
            TDAdConfig GetAdConfig();

        }
        /// <summary>
        /// This holds at most one handler; while it is set, every other Bind call fails.
        /// </summary>
        private IRewardVideoHandler m_RewardVideoHandler;
        public bool isAdReady
        {
            get
            {
                if (m_RewardVideoHandler == null)
                {
                    return false;
                }
                // Readiness is re-queried from the SDK on every read. Nothing is cached here.
                return Mintegral.isVideoReadyToPlay(m_RewardVideoHandler.GetAdConfig().unitID);
            }
        }
        /// <summary>
        /// This also returns false when the same handler is already bound, so a caller cannot tell
        /// a repeat bind from a conflict.
        /// </summary>
        public bool Bind(IRewardVideoHandler handler)
        {
            if (m_RewardVideoHandler != null)
            {
                return false;
            }
            else
            {
                m_RewardVideoHandler = handler;
                return true;
            }
        }
        public void UnBind(IRewardVideoHandler handler)
        {
            // Clearing happens only for the bound instance, so unbinding a handler that was never
            // bound has no effect.
            if (m_RewardVideoHandler == handler)
            {
                m_RewardVideoHandler = null;
            }
        }
        public bool ShowAd()
        {
            if (m_RewardVideoHandler == null)
            {
                return false;
            }
            else
            {
                // If the unit is not ready, this returns false and shows nothing. The caller must
                // preload first.
                if (Mintegral.isVideoReadyToPlay(m_RewardVideoHandler.GetAdConfig().unitID))
                {
                    Log.i("Mintegral.isVideoReadyToPlay Playing start ");
                    Mintegral.showRewardedVideo(m_RewardVideoHandler.GetAdConfig().unitID, "rewardid", "userId");
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// This flag ensures the static event subscriptions are added only once per instance.
        /// Handlers are never unsubscribed, and a handler swap needs no new subscriptions because
        /// each callback reads m_RewardVideoHandler at call time.
        /// </summary>
        private bool m_HasInit = false;
        public bool PreLoadAd()
        {
            if (m_RewardVideoHandler == null)
            {
                return false;
            }
            else
            {

                if (!m_HasInit)
                {
                    m_HasInit = true;

                    MintegralManager.onRewardedVideoLoadSuccessEvent += onRewardedVideoLoadSuccessEvent;
                    MintegralManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
                    MintegralManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
                    MintegralManager.onRewardedVideoShownFailedEvent += onRewardedVideoShownFailedEvent;
                    MintegralManager.onRewardedVideoShownEvent += onRewardedVideoShownEvent;
                    MintegralManager.onRewardedVideoClickedEvent += onRewardedVideoClickedEvent;
                    MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;

                }

                // A loaded ad is not requested again. Note that false means either no handler is
                // bound or the ad is already ready; it does not signal an error.
                if (isAdReady)
                {
                    return false;
                }

                // The plugin for this single unit is loaded before the request is issued.
                Mintegral.loadRewardedVideoPluginsForAdUnits(new string[] { m_RewardVideoHandler.GetAdConfig().unitID });
                Mintegral.requestRewardedVideo(m_RewardVideoHandler.GetAdConfig().unitID);
                return true;
            }
        }
        private void onRewardedVideoLoadSuccessEvent(string adUnitId)
        {
            // Each forwarder drops the event if no handler is bound, for example when it arrives
            // after UnBind.
            if (m_RewardVideoHandler != null)
            {
                m_RewardVideoHandler.OnLoadSuccessEvent(adUnitId);
            }
        }

        private void onRewardedVideoLoadedEvent(string adUnitId)
        {
            // This event is only logged; it never reaches the handler's OnLoadedEvent.
            Log.i("onRewardedVideoLoadedEvent CachedAd: " + adUnitId);
        }

        private void onRewardedVideoFailedEvent(string errorMsg)
        {
            if (m_RewardVideoHandler != null)
            {
                m_RewardVideoHandler.OnFailedEvent(errorMsg);
            }
        }

        private void onRewardedVideoShownFailedEvent(string adUnitId)
        {
            if (m_RewardVideoHandler != null)
            {
                m_RewardVideoHandler.OnShownShowFailedEvent(adUnitId);
            }
        }

        private void onRewardedVideoShownEvent()
        {
            if (m_RewardVideoHandler != null)
            {
                m_RewardVideoHandler.OnShownEvent();
            }
        }



        private void onRewardedVideoClickedEvent(string adUnitId)
        {
            if (m_RewardVideoHandler != null)
            {
                m_RewardVideoHandler.onClickedEvent(adUnitId);
            }
        }

        private void onRewardedVideoClosedEvent(MintegralManager.MTGRewardData rewardData)
        {
            if (m_RewardVideoHandler != null)
            {
                // The reward data is passed through unchanged, so the handler must decide from it
                // whether to grant the reward.
                m_RewardVideoHandler.onClosedEvent(rewardData);
            }
        }

    }
}
