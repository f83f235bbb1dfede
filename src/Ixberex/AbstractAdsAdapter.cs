namespace Ixberex
{
    /// <summary>
    /// One ad network's part of the ad framework: AdsMgr creates it by the class name in its
    /// settings (SDKAdapterConfig.adapterClassName), starts it with InitAdapter, and asks it for a
    /// handler of each ad format that a placement names.
    /// </summary>
    public abstract class AbstractAdsAdapter
    {
        /// <summary>
        /// The platform name of this network's rows in TDAdConfigTable.
        /// </summary>
        public abstract string adPlatform { get; }

        public bool InitAdapter(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            bool result = DoAdapterInit(config, adapterConfig);
            Log.i(string.Format("AbstractAdsAdapter: {0} ({1}) init: {2}", GetType().Name, adPlatform, result));
            return result;
        }

        protected virtual bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            return true;
        }

        public virtual AdHandler CreateRewardVideoHandler()
        {
            return null;
        }

        public virtual AdHandler CreateInterstitialHandler()
        {
            return null;
        }

        public virtual AdHandler CreateBannerHandler()
        {
            return null;
        }
    }
}
