/*
 * Hands out an area item's view and its WorldData.AreaItemData entry.
 */
namespace SydaTia.Game
{
    public interface IAreaItemStateHandler
    {
        AreaItemView GetItemView();

        WorldData.AreaItemData GetItemData();
    }
}
