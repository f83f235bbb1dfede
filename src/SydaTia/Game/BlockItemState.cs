/*
 * Base state for block rows: it stores its BlockStateID and has empty Enter, Exit and Execute
 * methods for subclasses to override.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class BlockItemState : FSMState<IBlockItemStateHandler>
	{
		public BlockItemState(BlockStateID stateEnum)
		{
			stateID = stateEnum;
		}

		public BlockStateID stateID { get; set; }

		public override void Enter(IBlockItemStateHandler handler) { }

		public override void Exit(IBlockItemStateHandler handler) { }

		public override void Execute(IBlockItemStateHandler handler, float dt) { }
	}
}
