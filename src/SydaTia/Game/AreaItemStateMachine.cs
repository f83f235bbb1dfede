/*
 * State machine for a single map area. It installs the area state factory with false, and
 * currentStateID returns None when there is no current state or it is not an AreaItemState.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AreaItemStateMachine : FSMStateMachine<IAreaItemStateHandler>
    {
        public AreaItemStateMachine(IAreaItemStateHandler mgr) : base(mgr) { InitStateFactory(); }

        public AreaItemState currentGameplayState { get { return currentState as AreaItemState; } }

        public AreaStateID currentStateID
        {
            get
            {
                AreaItemState state = currentGameplayState;
                return state == null ? AreaStateID.None : state.stateID;
            }
        }

        private void InitStateFactory()
        {
            stateFactory = new AreaItemStateFactory(false);
        }
    }
}
