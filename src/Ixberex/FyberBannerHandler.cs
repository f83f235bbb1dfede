/*
 * Fyber banner handler that creates one requester lazily, hooks the shared static Fyber callbacks
 * once, and requests a banner only after the app has run for 12 seconds. The availability
 * callbacks keep only BANNER results: they store the delivered BannerAd and report a load or a
 * no-fill to the base handler. DoShowAd places the stored banner at the top or bottom. DoHideAd
 * hides, destroys and drops it, so another preload is needed before a new banner can be shown.
 */
namespace Ixberex
{
    public class FyberBannerHandler : AdBannerHandler
    {
        private FyberPlugin.BannerRequester m_BannerRequester;
        private FyberPlugin.BannerAd m_BannerAd;
        private FyberPlugin.NetworkBannerSize m_InHouseSize;
        /// <summary>
        /// Ready in every state except Failed, so a handler that has not loaded anything yet still
        /// counts as ready.
        /// </summary>
        public override bool isAdReady
        {
            get { return m_AdState != AdState.Failed; }
        }
        protected override bool DoPreLoadAd()
        {
            if (m_BannerRequester == null)
            {
                m_BannerRequester = FyberPlugin.BannerRequester.Create();
                FyberPlugin.FyberCallback.AdAvailable += OnAdAvailable;
                FyberPlugin.FyberCallback.AdNotAvailable += OnAdNotAvailable;
                FyberPlugin.FyberCallback.RequestFail += OnRequestFail;
                // The custom size is built only when both dimensions are positive; otherwise
                // m_InHouseSize keeps its default, and WithNetworkSize receives that.
                if (m_AdInterface.adSize.width > 0 && m_AdInterface.adSize.height > 0)
                {
                    m_InHouseSize = new FyberPlugin.NetworkBannerSize("inhourse", new FyberPlugin.BannerSize(m_AdInterface.adSize.width, m_AdInterface.adSize.height));
                } 
            }
            // The subscriptions above run before this check, so an early call still hooks the
            // events. At 8.5 s this returns false with no request; at 12.0 s the request goes out.
            if (UnityEngine.Time.realtimeSinceStartup < 12) return false;
            m_BannerRequester.
                WithNetworkSize(m_InHouseSize).
                Request();

            return true;
        }
        private void OnAdAvailable(FyberPlugin.Ad ad)
        {
            Log.i("#Fyber OnAdAvailable Banner 1");
            if (ad.AdFormat == FyberPlugin.AdFormat.BANNER)
            {
                m_BannerAd = ad as FyberPlugin.BannerAd;
                HandleOnAdLoaded();
                Log.i("#Fyber OnAdAvailable Banner 2");
            }
        }

        private void OnAdNotAvailable(FyberPlugin.AdFormat adFormat)
        {
            Log.i("#Fyber OnAdNotAvailable Banner 1");
            if (adFormat == FyberPlugin.AdFormat.BANNER)
            {
                m_BannerAd = null;
                HandleOnAdFailedToLoad("#Fyber Failed load Banner Not fill");
                Log.i("#Fyber OnAdNotAvailable Banner 2");
            }
        }

        private void OnRequestFail(FyberPlugin.RequestError error)
        {
            Log.i("#Fyber OnRequestFail Banner" + error.Description);
        }

        protected override bool DoRefreshAd()
        {
            return base.DoRefreshAd();
        }

        protected override void DoHideAd()
        {
            if (m_BannerAd == null) return;
            m_IsShowing = false;
            m_BannerAd.Hide();
            m_BannerAd.Destroy();
            m_BannerAd = null;
        }
        protected override bool DoShowAd()
        {
            if (m_BannerAd != null)
            {
                if (m_AdInterface.adPosition == AdPosition.Bottom)
                {
                    // The reference is kept after Start, so DoHideAd can hide and destroy the
                    // shown banner.
                    m_BannerAd.DisplayAtBottom().Start();
                }
                else if (m_AdInterface.adPosition == AdPosition.Top)
                {
                    m_BannerAd.DisplayAtTop().Start();
                }
                else
                {
                    // A position other than Top or Bottom is the only case that returns false;
                    // with no stored banner the method still returns true.
                    return false;
                }
            }

            return true;
        }
    }
}
