namespace SydaTia.Game
{
    public enum BlockStateID
    {
        None,
        Hide,
        Locked,
        Unlocked,
    }
}
