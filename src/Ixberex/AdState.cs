namespace Ixberex
{
    /// <summary>
    /// Where an ad handler is between loading and showing its ad.
    /// </summary>
    public enum AdState
    {
        None,
        Loading,
        Loaded,
        Failed,
        Showing,
    }
}
