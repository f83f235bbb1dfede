/*
 * Fyber interstitial handler that creates its requester once, subscribes to the shared static
 * Fyber callbacks, and requests only after 10 seconds since startup. Readiness is whether an
 * INTERSTITIAL ad object is held: AdAvailable sets it, and no-fill, DoShowAd and AdStarted clear
 * it. AdStarted and AdFinished drive the base opened, rewarded and closed notifications.
 */
namespace Ixberex
{
    public class FyberInterstitialHandler : AdFullScreenHandler
    {
        private FyberPlugin.InterstitialRequester m_InterstitialRequester;
        private FyberPlugin.Ad m_InterstitialAd;
        public override bool isAdReady
        {
            get { return m_InterstitialAd != null; }
        }
        protected override bool DoPreLoadAd()
        {
            if (m_InterstitialRequester == null)
            {
                m_InterstitialRequester = FyberPlugin.InterstitialRequester.Create();
                FyberPlugin.FyberCallback.AdStarted += OnAdStarted;
                FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
                FyberPlugin.FyberCallback.AdAvailable += OnAdAvailable;
                FyberPlugin.FyberCallback.AdNotAvailable += OnAdNotAvailable;
                FyberPlugin.FyberCallback.RequestFail += OnRequestFail;
            }
            // Before 10 s of real time this returns false without requesting, though the
            // subscriptions above are already in place.
            if (UnityEngine.Time.realtimeSinceStartup < 10) return false;
            m_InterstitialRequester.Request();
            return true;
        }

        private void OnAdStarted( FyberPlugin.Ad ad )
        {
            if( ad.AdFormat == FyberPlugin.AdFormat.INTERSTITIAL )
            {
                m_InterstitialAd = null;
                HandleOnAdOpened();
            }
        }

        private void OnAdFinished( FyberPlugin.AdResult result )
        {
            if( result.AdFormat == FyberPlugin.AdFormat.INTERSTITIAL )
            {
                // Every finished interstitial is reported as rewarded and then closed, in that
                // order, whatever the result holds.
                HandleOnAdRewarded();
                HandleOnAdClosed();
            }
        }

        private void OnAdAvailable( FyberPlugin.Ad ad )
        {
            Log.i("#Fyber OnAdAvailable Interstitial 1 " + ad.AdFormat.ToString());
            if ( ad.AdFormat == FyberPlugin.AdFormat.INTERSTITIAL )
            {
                m_InterstitialAd = ad;
                HandleOnAdLoaded();
                Log.i("#Fyber OnAdAvailable Interstitial 2 ");
            }
        }

        private void OnAdNotAvailable( FyberPlugin.AdFormat adFormat )
        {
            Log.i("#Fyber OnAdNotAvailable Interstitial 1 " + adFormat.ToString());
            if ( adFormat == FyberPlugin.AdFormat.INTERSTITIAL )
            {
                m_InterstitialAd = null;
                HandleOnAdFailedToLoad("#Fyber No fill");
                Log.i("#Fyber OnAdNotAvailable Interstitial 2");
            }
        }

        /// <summary>
        /// Unlike the other callbacks this one has no format check, so any RequestFail raised on
        /// the shared callback is reported here as a load failure.
        /// </summary>
        private void OnRequestFail( FyberPlugin.RequestError error )
        {
            HandleOnAdFailedToLoad(error.Description);
            Log.i("#Fyber OnRequestFail Interstitial" + error.Description);
        }

        protected override bool DoShowAd()
        {
            if ( m_InterstitialAd != null )
            {
                m_InterstitialAd.Start();
                // Clearing right after Start makes isAdReady false until the next AdAvailable; the
                // method returns true even when there is nothing to start.
                m_InterstitialAd = null;
            }
            return true;
        }
    }
}
