namespace SydaTia.Game
{
    /// <summary>
    /// The game's remote-config keys; the names are the keys of TDRemoteConfigTable and of the
    /// remote values (ABTestMgr.GetValueString(key.ToString())).
    /// </summary>
    public enum RemoteConfigKey
    {
        block,
        tutorial_change,
        map_test,
    }
}
