/*
 * Shown when an area is locked but the area before it is unlocked. Only the unlock button is
 * visible, its cost text is the data's unlock cost run through StringHelper.MinifyFormat, and
 * clicks on the area itself are off.
 */
using Ixberex;

namespace SydaTia.Game
{

    public class AreaItemStateReadyToUnlock : AreaItemState
    {
        public AreaItemStateReadyToUnlock(AreaStateID stateEnum) : base(stateEnum)
        {
			
        }

        public override void Enter(IAreaItemStateHandler handler)
        {
            double cost = handler.GetItemData().GetUnlockCost();
            AreaItemView itemView = handler.GetItemView();
            itemView.ShowEnterBtn(false);
            itemView.ShowUnlockBtn(true);
            itemView.ShowFocusTip(false);
            itemView.EnableAreaBtn(false);
            itemView.ShowOfflineRewardText(false);
            itemView.ShowUnlockText(StringHelper.MinifyFormat(cost));
        }

        public override void Exit(IAreaItemStateHandler handler)
        {
        }

        public override void Execute(IAreaItemStateHandler handler, float dt)
        {
        }
    }
}
