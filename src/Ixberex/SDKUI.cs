namespace Ixberex
{
    /// <summary>
    /// Ids of the SDK layer's panels (range 100.., see EngineUI).
    /// </summary>
    public enum SDKUI
    {
        AdDisplayer = 100,
        OfficialVersionAdPanel,
    }
}
