namespace Ixberex
{
    /// <summary>
    /// Ids of the framework's panels. Panel ids of every enum share one key space in
    /// UIDataTable, so each enum keeps its own range (EngineUI 1.., SDKUI 100.., UIID 1000..).
    /// </summary>
    public enum EngineUI
    {
        FloatMessagePanel = 1,
        MsgBoxPanel,
        HighlightMaskPanel,
        GuideHandPanel,
        MaskPanel,
        ColorFadeTransition,
        RatePanel,
    }
}
