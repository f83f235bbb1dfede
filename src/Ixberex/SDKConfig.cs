using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The SDK settings asset, Resources "Config/SDKConfig": one part per ad network and Firebase.
    /// </summary>
    public class SDKConfig : ScriptableObject
    {
        private static SDKConfig s_Instance;

        [SerializeField]
        private IronSourceAdsConfig m_IronSourceConfig = new IronSourceAdsConfig();
        [SerializeField]
        private MintegralAdsConfig m_MintegralConfig = new MintegralAdsConfig();
        [SerializeField]
        private MinteAdsConfig m_MinteConfig = new MinteAdsConfig();
        [SerializeField]
        private FyberAdsConfig m_FyberConfig = new FyberAdsConfig();
        [SerializeField]
        private FirebaseConfig m_FirebaseConfig = new FirebaseConfig();

        public static SDKConfig S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = Resources.Load<SDKConfig>("Config/SDKConfig");
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// The ad networks' parts in the order their adapters start; Mintegral's own SDK start
        /// (MintegralAdsAdpter) comes before MinteAdsAdpter, which relies on it.
        /// </summary>
        public SDKAdapterConfig[] adsAdapterConfigs
        {
            get { return new SDKAdapterConfig[] { m_IronSourceConfig, m_MintegralConfig, m_MinteConfig, m_FyberConfig }; }
        }

        public FirebaseConfig firebaseConfig
        {
            get { return m_FirebaseConfig; }
        }
    }
}
