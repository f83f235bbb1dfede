/*
 * Entering this state makes the area inert: the enter and unlock buttons and the focus tip are
 * hidden, and clicks on the area are turned off. Nothing happens on exit or each tick.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AreaItemStateDisabled : AreaItemState
    {
        public AreaItemStateDisabled(AreaStateID stateEnum) : base(stateEnum)
        {
        }

        public override void Enter(IAreaItemStateHandler handler)
        {
            AreaItemView itemView = handler.GetItemView();
            itemView.ShowEnterBtn(false);
            itemView.ShowUnlockBtn(false);
            itemView.ShowFocusTip(false);
            itemView.EnableAreaBtn(false);
            itemView.ShowOfflineRewardText(false);
        }

        public override void Exit(IAreaItemStateHandler handler)
        {
        }

        public override void Execute(IAreaItemStateHandler handler, float dt)
        {
        }
    }
}
