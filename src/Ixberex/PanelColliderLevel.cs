namespace Ixberex
{
    /// <summary>
    /// How a panel's background takes clicks; registered with each panel's data.
    /// </summary>
    public enum PanelColliderLevel
    {
        NotResponse = 0,
        Normal = 1,
    }
}
