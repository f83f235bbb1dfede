/*
 * Hands out a block item's view and data, plus a dirty flag that callers read and set.
 */
namespace SydaTia.Game
{
    public interface IBlockItemStateHandler
    {
        BlockItemView GetItemView();

        WorldData.BlockItemData GetItemData();

        bool IsDataDirty();

        void SetDataDirty(bool dirty);
    }
}
