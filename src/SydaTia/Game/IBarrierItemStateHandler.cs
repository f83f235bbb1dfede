/*
 * Hands out a barrier item's view, data and controller from one object.
 */
namespace SydaTia.Game
{
    public interface IBarrierItemStateHandler
    {
        BarrierItemView GetItemView();

        BarrierItemData GetItemData();

        BarrierItemController GetController();
    }
}
