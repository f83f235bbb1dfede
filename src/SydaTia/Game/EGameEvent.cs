namespace SydaTia.Game
{
    /// <summary>
    /// Events the workers listen to (range 200..299), sent through EventSystem as ints.
    /// </summary>
    public enum EGameEvent
    {
        // The same event as EventID.OnBlockUpgraded (same BlockItemData payload), so it shares
        // that value and the cooks hear the upgrade the game sends.
        OnBlockLevelUp = (int)EventID.OnBlockUpgraded,

        OnChangeTimeScale = 200,
        OnTimeScaleCompleted = 201,
        OnOrderPackReward = 202,
    }
}
