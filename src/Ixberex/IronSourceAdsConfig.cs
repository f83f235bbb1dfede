
/*
 * Serializable IronSource settings holding per-platform app keys and naming the adapter class by
 * its full type name.
 */
namespace Ixberex
{
    [System.Serializable]
    public class IronSourceAdsConfig : SDKAdapterConfig
    {
        public string appKeyAndroid;

        public string appKeyIOS;

        public override string adapterClassName
        {
            get { return "Ixberex.IronSourceAdsAdapter"; }
        }
    }
}
