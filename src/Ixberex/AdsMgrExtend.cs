namespace Ixberex
{
    /// <summary>
    /// The game's shortcuts into the ad framework.
    /// </summary>
    public class AdsMgrExtend : TSingleton<AdsMgrExtend>
    {
        public const string MAIN_REWARD_PLACEMENT = "MainReward";

        /// <summary>
        /// Whether the named placement (the game's rewarded placement by default) has an ad ready.
        /// </summary>
        public bool AdsIsReadyByName(string placementID = MAIN_REWARD_PLACEMENT)
        {
            return TSingleton<AdsMgr>.S.IsAdReady(placementID);
        }
    }
}
