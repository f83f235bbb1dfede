/*
 * For unlocked areas that are not the current one. The area stays clickable so the enter button
 * can be shown, and the offline reward text and the cost text are left as they are.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AreaItemStateUnlockedButNotFocused : AreaItemState
    {
        public AreaItemStateUnlockedButNotFocused(AreaStateID stateEnum) : base(stateEnum)
        {
        }

        public override void Enter(IAreaItemStateHandler handler)
        {
            AreaItemView itemView = handler.GetItemView();
            itemView.ShowEnterBtn(false);
            itemView.ShowFocusTip(false);
            itemView.ShowUnlockBtn(false);
            itemView.EnableAreaBtn(true);
        }

        public override void Exit(IAreaItemStateHandler handler)
        {
        }

        public override void Execute(IAreaItemStateHandler handler, float dt)
        {
        }
    }
}
