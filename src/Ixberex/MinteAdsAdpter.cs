/*
 * Sets up the "minte" ad platform. At init it reads this platform's ad table rows of type 2, wraps
 * each row's unit ID in an interactive-ad info struct and passes the whole array to the SDK in one
 * preload call. Reward-video requests get an interactive handler and interstitial requests get an
 * interstitial handler.
 */
using UnityEngine;
namespace Ixberex
{
    public class MinteAdsAdpter : AbstractAdsAdapter
    {
        MintegralAdsConfig m_Config;
        public override string adPlatform
        {
            get { return "minte"; }
        }
        protected override bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            m_Config = adapterConfig as MintegralAdsConfig;
            var info = TDAdConfigTable.GetAdDataByPlatformAndType(adPlatform, 2);

            // One entry per table row, in table order; if the table returns no rows, an empty
            // array is passed to the preload call.
            MTGInterActiveInfo[] ids = new MTGInterActiveInfo[info.Count];

            for (int i = 0; i < info.Count; i++)
            {
                MTGInterActiveInfo interActiveInfo;
                interActiveInfo.adUnitId = info[i].unitID;
                ids[i] = interActiveInfo;
            }
            Mintegral.loadInterActivePluginsForAdUnits(ids);

            return true;
        }

        public override AdHandler CreateRewardVideoHandler()
        {
            return new MintegralInterActiveHandler();
        }

        public override AdHandler CreateInterstitialHandler()
        {
            return new MintegralInterstitialHandler();
        }
    }

    [System.Serializable]
    public class MinteAdsConfig : SDKAdapterConfig
    {
        public override string adapterClassName
        {
            // The full namespace-qualified name of the adapter class above, returned as a fixed
            // string.
            get { return "Ixberex.MinteAdsAdpter"; }
        }
    }
}
