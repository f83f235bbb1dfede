namespace Ixberex
{
    /// <summary>
    /// Names of the Const table's rows that TDConstTable.QueryString looks up.
    /// </summary>
    public enum ConstType
    {
        SOUND_BUTTONCLICK,
    }
}
