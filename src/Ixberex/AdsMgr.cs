/*
 * Builds the ad setup once at start and then serves ready ads by placement. Adapters are kept by
 * platform name and placements by id, each with its handlers in AdIDs order, which is the priority
 * GetReadyHandler follows. InitAllAdData must run before any lookup, since both maps start empty.
 * After the first preload, a timer keeps retrying idle and failed handlers.
 */
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The ad framework. InitAllAdData starts the SDK layer, creates the adapter of each enabled ad
    /// network in the SDK settings by its class name, gives every placement of TDAdPlacementTable
    /// a handler per ad of its AdIDs (through the adapter of that ad's platform), and preloads them.
    /// Handlers that are idle or failed are asked to load again every RELOAD_INTERVAL seconds.
    /// </summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        /// <summary>
        /// Ad formats of TDAdPlacement.adType (numbered as TDAdConfig.type; 2 is Mintegral's
        /// interactive unit, which serves a reward placement).
        /// </summary>
        public const int AD_TYPE_REWARD = 0;
        public const int AD_TYPE_INTERSTITIAL = 1;
        /// <summary>
        /// Placement ad type 2 has no case in CreateHandler, so such a placement gets no handlers
        /// and a warning per ad.
        /// </summary>
        public const int AD_TYPE_BANNER = 3;

        /// <summary>
        /// Seconds between reload sweeps.
        /// </summary>
        private const float RELOAD_INTERVAL = 10f;

        /// <summary>
        /// Keyed by adapter.adPlatform; a second adapter of the same platform replaces the first.
        /// </summary>
        private Dictionary<string, AbstractAdsAdapter> m_AdapterMap = new Dictionary<string, AbstractAdsAdapter>();
        /// <summary>
        /// A placement whose ads all fail to resolve still gets an entry, with an empty list.
        /// </summary>
        private Dictionary<string, List<AdHandler>> m_PlacementMap = new Dictionary<string, List<AdHandler>>();

        public void InitAllAdData()
        {
            // The SDK layer is started before any adapter is created.
            TMonoSingleton<SDKMgr>.S.InitSDK();
            SDKConfig config = SDKConfig.S;
            foreach (SDKAdapterConfig adapterConfig in config.adsAdapterConfigs)
            {
                if (!adapterConfig.isEnable)
                {
                    continue;
                }
                // The class is looked up by its full name in this assembly and built with its
                // parameterless constructor.
                Type adapterType = typeof(AdsMgr).Assembly.GetType(adapterConfig.adapterClassName);
                if (adapterType == null)
                {
                    Log.e("AdsMgr: no adapter class " + adapterConfig.adapterClassName);
                    continue;
                }
                AbstractAdsAdapter adapter = (AbstractAdsAdapter)Activator.CreateInstance(adapterType);
                // Only an adapter whose InitAdapter succeeds is registered; ads of other platforms
                // are skipped below.
                if (adapter.InitAdapter(config, adapterConfig))
                {
                    m_AdapterMap[adapter.adPlatform] = adapter;
                }
            }

            foreach (TDAdPlacement placement in TDAdPlacementTable.dataList)
            {
                AdInterface adInterface = new AdInterface(placement);
                List<AdHandler> handlers = new List<AdHandler>();
                // AdIDs is comma separated and each id is trimmed, so "a, b" yields a and b. An
                // unknown id, or a platform without an adapter, is skipped with no log.
                foreach (string adID in placement.adIDs.Split(','))
                {
                    TDAdConfig adConfig = TDAdConfigTable.GetData(adID.Trim());
                    AbstractAdsAdapter adapter;
                    if (adConfig == null || !m_AdapterMap.TryGetValue(adConfig.platform, out adapter))
                    {
                        continue;
                    }
                    // The handler kind comes from the placement's ad type, not from the ad
                    // config's type.
                    AdHandler handler = CreateHandler(adapter, placement.adType);
                    if (handler == null)
                    {
                        Log.w(string.Format("AdsMgr: {0} has no handler of ad type {1}", adapter.GetType().Name, placement.adType));
                        continue;
                    }
                    handler.InitHandler(adConfig, adInterface);
                    handlers.Add(handler);
                    Log.i(string.Format("AdsMgr: {0} created {1} for {2}/{3}", adapter.GetType().Name, handler.GetType().Name, placement.id, adConfig.id));
                }
                m_PlacementMap[placement.id] = handlers;
            }

            // Preloading starts only after every placement has its handlers.
            foreach (List<AdHandler> handlers in m_PlacementMap.Values)
            {
                foreach (AdHandler handler in handlers)
                {
                    bool started = handler.PreLoadAd();
                    Log.i(string.Format("AdsMgr: preload {0} {1}: {2}", handler.GetType().Name, handler.adConfig.id, started ? "requested" : "not requested now"));
                }
            }
            // ReloadIdleAds is posted to the timer with RELOAD_INTERVAL.
            TMonoSingleton<Timer>.S.Post2Really(ReloadIdleAds, RELOAD_INTERVAL, -1);
        }

        /// <summary>
        /// The first handler of the placement, in its AdIDs order, whose ad is ready; null if none.
        /// </summary>
        public AdHandler GetReadyHandler(string placementID)
        {
            List<AdHandler> handlers;
            if (!m_PlacementMap.TryGetValue(placementID, out handlers))
            {
                return null;
            }
            // The first ready handler in AdIDs order wins, so earlier ids take priority.
            foreach (AdHandler handler in handlers)
            {
                if (handler.isAdReady)
                {
                    return handler;
                }
            }
            return null;
        }

        public bool IsAdReady(string placementID)
        {
            return GetReadyHandler(placementID) != null;
        }

        private AdHandler CreateHandler(AbstractAdsAdapter adapter, int adType)
        {
            switch (adType)
            {
                case AD_TYPE_REWARD:
                    return adapter.CreateRewardVideoHandler();
                case AD_TYPE_INTERSTITIAL:
                    return adapter.CreateInterstitialHandler();
                case AD_TYPE_BANNER:
                    return adapter.CreateBannerHandler();
                default:
                    return null;
            }
        }

        /// <summary>
        /// count is not used. Only None and Failed handlers are retried; Loading, Loaded and
        /// Showing ones are left alone.
        /// </summary>
        private void ReloadIdleAds(int count)
        {
            foreach (List<AdHandler> handlers in m_PlacementMap.Values)
            {
                foreach (AdHandler handler in handlers)
                {
                    if ((handler.adState == AdState.None || handler.adState == AdState.Failed) && handler.PreLoadAd())
                    {
                        Log.i(string.Format("AdsMgr: reload {0} {1}", handler.GetType().Name, handler.adConfig.id));
                    }
                }
            }
        }
    }
}
