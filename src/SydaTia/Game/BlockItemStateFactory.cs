/*
 * Registers one Hide, one Locked and one Unlocked state with the base factory under their ids.
 * RegisterPlayerState sets stateID to the registration key again, so the id the machine reports
 * matches the key.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class BlockItemStateFactory : FSMStateFactory<IBlockItemStateHandler>
	{
		public BlockItemStateFactory(bool alwaysCreate) : base(alwaysCreate)
		{
			InitStateCreator();
		}

		private void InitStateCreator()
		{
			RegisterPlayerState(BlockStateID.Hide, new BlockItemStateHide(BlockStateID.Hide));
			RegisterPlayerState(BlockStateID.Locked, new BlockItemStateLocked(BlockStateID.Locked));
			RegisterPlayerState(BlockStateID.Unlocked, new BlockItemStateUnlocked(BlockStateID.Unlocked));
		}

		private void RegisterPlayerState(BlockStateID id, BlockItemState state)
		{
			state.stateID = id;
			RegisterState(id, state);
		}
	}
}
