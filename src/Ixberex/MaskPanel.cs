namespace Ixberex
{
    /// <summary>
    /// The dimmed background that a panel opens under itself with
    /// OpenDependPanel(EngineUI.MaskPanel); it closes with that panel.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
    }
}
