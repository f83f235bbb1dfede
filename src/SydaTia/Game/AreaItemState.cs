/*
 * Base for the four area states. It stores the state's id, and its Enter, Exit and Execute hooks
 * are empty by default.
 */
using Ixberex;

namespace SydaTia.Game
{
    // 状态基类：
    public class AreaItemState : FSMState<IAreaItemStateHandler>
    {
        public AreaItemState(AreaStateID stateEnum) { this.stateID = stateEnum; }

        public AreaStateID stateID { get; set; }

        public override void Enter(IAreaItemStateHandler handler)
        {
        }

        public override void Exit(IAreaItemStateHandler handler)
        {
        }

        public override void Execute(IAreaItemStateHandler handler, float dt)
        {
        }
    }
}
