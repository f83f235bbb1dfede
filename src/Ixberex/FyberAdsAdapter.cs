/*
 * Registers the "fyber" platform and creates its reward, interstitial and banner handlers. Init
 * stores the Fyber config and logs its app id.
 */
namespace Ixberex
{
    /// <summary>
    /// Adapter for platform "fyber" (named in FyberAdsConfig.adapterClassName): rewarded videos,
    /// interstitials and banners.
    /// </summary>
    public class FyberAdsAdapter : AbstractAdsAdapter
    {
        private FyberAdsConfig m_Config;

        public override string adPlatform
        {
            get { return "fyber"; }
        }

        protected override bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            m_Config = adapterConfig as FyberAdsConfig;
            Log.i("FyberAdsAdapter: app id " + m_Config.appId);
            // Init reports success without making any network call.
            return true;
        }

        public override AdHandler CreateRewardVideoHandler()
        {
            return new FyberRewardHandler();
        }

        public override AdHandler CreateInterstitialHandler()
        {
            return new FyberInterstitialHandler();
        }

        public override AdHandler CreateBannerHandler()
        {
            return new FyberBannerHandler();
        }
    }
}
