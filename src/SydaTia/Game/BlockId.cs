namespace SydaTia.Game
{
    /// <summary>
    /// Block ids that the top bar's buttons wait for; each value is the block id itself.
    /// </summary>
    public enum BlockId
    {
        Block12 = 12,
        Block14 = 14,
        Block16 = 16,
        Block18 = 18,
    }
}
