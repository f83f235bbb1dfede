/*
 * Fyber rewarded-video handler. On each preload it makes sure a requester and the callback
 * subscriptions exist, then issues a request with completion notification turned off and no
 * startup delay. AdAvailable stores the REWARDED_VIDEO ad, DoShowAd starts and drops it, and
 * AdStarted and AdFinished report opened, rewarded and closed. The static Fyber callbacks are also
 * subscribed by the other Fyber handlers, so each handler filters by ad format.
 */
namespace Ixberex
{
    public class FyberRewardHandler : AdFullScreenHandler
    {
        private FyberPlugin.RewardedVideoRequester m_RewardedVideoRequester;
        private FyberPlugin.Ad m_RewardedVideoAd;
        public override bool isAdReady
        {
            // Ready only while a video is available (from AdAvailable until DoShowAd or AdStarted).
            get { return m_RewardedVideoAd != null; }
        }
        protected override bool DoPreLoadAd()
        {
            if (m_RewardedVideoRequester == null)
            {
                m_RewardedVideoRequester = FyberPlugin.RewardedVideoRequester.Create();
                FyberPlugin.FyberCallback.AdAvailable += OnAdAvailable;
                FyberPlugin.FyberCallback.AdNotAvailable += OnAdNotAvailable;
                FyberPlugin.FyberCallback.RequestFail += OnRequestFail;
                FyberPlugin.FyberCallback.AdStarted += OnAdStarted;
                FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
            }

            // Runs on every call, not just the first, so repeated preloads send repeated requests.
            m_RewardedVideoRequester
                .NotifyUserOnCompletion(false)
                .Request();

            return true;
        }

        protected override bool DoShowAd()
        {
            // With no stored ad the start is skipped silently and the method still returns true.
            if (m_RewardedVideoAd != null)
            {
                m_RewardedVideoAd.Start();
                m_RewardedVideoAd = null;
            }

            return true;
        }

        private void OnAdStarted(FyberPlugin.Ad ad)
        {
            if (ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
            {
                m_RewardedVideoAd = null;
                HandleOnAdOpened();
            }
        }

        private void OnAdFinished(FyberPlugin.AdResult result)
        {
            if (result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
            {
                // The result message decides the reward: only "CLOSE_FINISHED" grants it, while
                // "CLOSE_ABORTED" and any other message are only logged.
                if (result.Message == "CLOSE_FINISHED")
                {
                    HandleOnAdRewarded();
                }
                else if (result.Message == "CLOSE_ABORTED")
                {
                    Log.i("#Fyber Rewarded not play Complete");
                }
                else
                {
                    Log.i("#Fyber Rewarded play failed due to an error");
                }

                // Closed is reported for every rewarded-video finish, after the reward when one
                // was granted.
                HandleOnAdClosed();
            }
        }

        /// <summary>
        /// There is no format check here, so request failures from any Fyber requester on the
        /// shared callback also mark this handler as failed to load.
        /// </summary>
        private void OnRequestFail(FyberPlugin.RequestError error)
        {
            HandleOnAdFailedToLoad(error.Description);
            Log.i("#Fyber OnRequestFail Rewarded =>" + error.Description);
        }

        private void OnAdNotAvailable(FyberPlugin.AdFormat adFormat)
        {
            Log.i("#Fyber OnAdNotAvailable rewardVideo 1 " + adFormat.ToString());
            if (adFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
            {
                m_RewardedVideoAd = null;
                HandleOnAdFailedToLoad("#Fyber Ad  rewardVideo  not Available : No fill");
                Log.i("#Fyber OnAdNotAvailable rewardVideo 2 ");
            }
        }

        private void OnAdAvailable(FyberPlugin.Ad ad)
        {
            Log.i("#Fyber OnAdAvailable rewardVideo 1 " + ad.AdFormat.ToString());
            if (ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
            {
                m_RewardedVideoAd = ad;
                HandleOnAdLoaded();
                Log.i("#Fyber OnAdAvailable rewardVideo 2 ");
            }
        }
    }
}
