/*
 * Hide state: on entry it turns off the upgrade panel, the unlock panel and the name text, so the
 * row shows none of them. It does no per-frame work.
 */
namespace SydaTia.Game
{
	public class BlockItemStateHide : BlockItemState
	{
		public BlockItemStateHide(BlockStateID stateEnum) : base(stateEnum) { }

		public override void Enter(IBlockItemStateHandler handler)
		{
			BlockItemView itemView = handler.GetItemView();

			itemView.UpgradeObj.gameObject.SetActive(false);
			itemView.UnlockBlockObj.gameObject.SetActive(false);
			
			itemView.BlockNameText.gameObject.SetActive(false);
		}

		public override void Exit(IBlockItemStateHandler handler) { }

		public override void Execute(IBlockItemStateHandler handler, float dt) { }
	}
}
