namespace SydaTia.Game
{
    public enum BarrierStateID
    {
        None,
        WaitToShow,
        Locked,
        Unlocked,
        WaitDone,
        Passed,
    }
}
