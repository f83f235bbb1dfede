/*
 * State machine for one block row: the handler passed in is handed to the states, and
 * currentStateID reports None until a state has been set.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class BlockItemStateMachine : FSMStateMachine<IBlockItemStateHandler>
	{
		public BlockItemStateMachine(IBlockItemStateHandler mgr) : base(mgr)
		{
			InitStateFactory();
		}

		public BlockItemState currentGameplayState
		{
			get { return currentState as BlockItemState; }
		}

		public BlockStateID currentStateID
		{
			get
			{
				BlockItemState state = currentGameplayState;
				return state == null ? BlockStateID.None : state.stateID;
			}
		}

		private void InitStateFactory()
		{
			stateFactory = new BlockItemStateFactory(false);
		}
	}
}
