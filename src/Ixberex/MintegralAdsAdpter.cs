/*
 * Starts the Mintegral SDK and preloads its interstitial-video units. Init picks the app ID for
 * the running platform, sets the consent status type, and then starts the SDK with that ID and the
 * configured key. It then reads every interstitial row for platform "mintegral" from the ad table
 * and loads plugins for all of their unit IDs in one batch. The handler factories return separate
 * reward-video and interstitial-video handler types.
 */
using UnityEngine;

namespace Ixberex
{
    public class MintegralAdsAdpter : AbstractAdsAdapter
    {
        MintegralAdsConfig m_Config;
        public override string adPlatform
        {
            get { return "mintegral"; }
        }
        protected override bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            // This uses the as-cast, so if the config is some other type, m_Config is null and the
            // app-ID read below throws.
            m_Config = adapterConfig as MintegralAdsConfig;
            Log.i(IronSourceEvents.S.ToString());

            // The iOS app ID on an iOS build, the Android app ID on any other.
            string appID = Application.platform == RuntimePlatform.IPhonePlayer ? m_Config.appIDIos : m_Config.appIDAndroid;

            // This is set before initMTGSDK, so the consent type is in place when the SDK starts.
            Mintegral.setConsentStatusInfoType(1);
            Mintegral.initMTGSDK(appID, m_Config.appKey);

            var info = TDAdConfigTable.GetAdDataByPlatformAndType(adPlatform, AdsMgr.AD_TYPE_INTERSTITIAL);

            MTGInterstitialVideoInfo[] ids = new MTGInterstitialVideoInfo[info.Count];

            // The array is filled in row order, one struct per unit ID, so with three interstitial
            // rows all three units go to the SDK in one call.
            for (int i = 0; i < info.Count; i++)
            {
                MTGInterstitialVideoInfo intVid;
                intVid.adUnitId = info[i].unitID;
                ids[i] = intVid;
            }
            Mintegral.loadInterstitialVideoPluginsForAdUnits(ids);

            return true;
        }

        public override AdHandler CreateRewardVideoHandler()
        {
            return new MintegralRewardVideoHandler();
        }

        public override AdHandler CreateInterstitialHandler()
        {
            return new MintegralInterVideoHandler();
        }
    }

    [System.Serializable]
    public class MintegralAdsConfig : SDKAdapterConfig
    {
        /// <summary>
        /// This key is passed to initMTGSDK along with whichever app ID matches the running
        /// platform.
        /// </summary>
        public string appKey;
        public string appIDAndroid;
        public string appIDIos;
        public override string adapterClassName
        {
            get { return "Ixberex.MintegralAdsAdpter"; }
        }
    }
}
