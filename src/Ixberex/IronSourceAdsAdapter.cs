/*
 * Registers the "ironsource" platform and creates its reward, interstitial and banner handlers.
 * Init stores the ironSource config and logs its Android app key.
 */
namespace Ixberex
{
    /// <summary>
    /// Adapter for platform "ironsource" (named in IronSourceAdsConfig.adapterClassName):
    /// demand-only rewarded videos and interstitials, and banners.
    /// </summary>
    public class IronSourceAdsAdapter : AbstractAdsAdapter
    {
        private IronSourceAdsConfig m_Config;

        public override string adPlatform
        {
            get { return "ironsource"; }
        }

        protected override bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            m_Config = adapterConfig as IronSourceAdsConfig;
            Log.i("IronSourceAdsAdapter: app key " + m_Config.appKeyAndroid);
            // Init reports success without making any network call, whatever the key holds.
            return true;
        }

        public override AdHandler CreateRewardVideoHandler()
        {
            return new IronSourceRewardVideoHandler();
        }

        public override AdHandler CreateInterstitialHandler()
        {
            return new IronSourceInterstitialHandler();
        }

        public override AdHandler CreateBannerHandler()
        {
            return new IronSourceBannerHandler();
        }
    }
}
