namespace Ixberex
{
    /// <summary>
    /// Analytics event names that the SDK layer sends.
    /// </summary>
    public static class DataAnalysisDefine
    {
        /// <summary>
        /// An ad impression, with its value (eCPM / 1000), for AppsFlyer.
        /// </summary>
        public const string AF_AD_SHOW = "af_ad_show";
    }
}
