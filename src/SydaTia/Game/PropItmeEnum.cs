namespace SydaTia.Game
{
    /// <summary>
    /// Kind of a prop item; the PropItemConfig table's itemType holds one of these names.
    /// </summary>
    public enum PropItmeEnum
    {
        BoostItem,
        Gold,
        Diamond,
        PermenentOfflineEnhence,
        PermenentOnlineEnhence,
    }
}
