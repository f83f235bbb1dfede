/*
 * Builds the state factory for the area state machine and registers one instance for each of the
 * four state ids. RegisterPlayerState overwrites each instance's stateID with its registration
 * key, so the key and the id stored on the state always match.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AreaItemStateFactory : FSMStateFactory<IAreaItemStateHandler>
    {
        public AreaItemStateFactory(bool alwaysCreate) : base(alwaysCreate) { InitStateCreator(); }

        private void InitStateCreator()
        {
            RegisterPlayerState(AreaStateID.Disabled, new AreaItemStateDisabled(AreaStateID.Disabled));
            RegisterPlayerState(AreaStateID.Focused, new AreaItemStateFocused(AreaStateID.Focused));
            RegisterPlayerState(AreaStateID.ReadyToUnlock, new AreaItemStateReadyToUnlock(AreaStateID.ReadyToUnlock));
			RegisterPlayerState(AreaStateID.UnlockedButNotFocused, new AreaItemStateUnlockedButNotFocused(AreaStateID.UnlockedButNotFocused ));
		}

        private void RegisterPlayerState(AreaStateID id, AreaItemState state)
        {
            state.stateID = id;
            RegisterState(id, state);
        }
    }
}
