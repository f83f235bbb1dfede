/*
 * Fyber settings: an app id, plus the class name that AdsMgr uses to create FyberAdsAdapter by
 * reflection.
 */
namespace Ixberex
{
    [System.Serializable]
    public class FyberAdsConfig : SDKAdapterConfig
    {
        public string appId;

        public override string adapterClassName
        {
            get { return "Ixberex.FyberAdsAdapter"; }
        }
    }
}
