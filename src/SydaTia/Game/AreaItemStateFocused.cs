/*
 * Marks the world's current area: the focus tip is shown, the enter and unlock buttons are hidden,
 * and the area stays clickable, so clicking it can show the enter button again.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AreaItemStateFocused : AreaItemState
    {
        public AreaItemStateFocused(AreaStateID stateEnum) : base(stateEnum)
        {
        }

        public override void Enter(IAreaItemStateHandler handler)
        {
            AreaItemView itemView = handler.GetItemView();
            itemView.ShowEnterBtn(false);
            itemView.ShowFocusTip(true);
            itemView.ShowUnlockBtn(false);
            itemView.EnableAreaBtn(true);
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
