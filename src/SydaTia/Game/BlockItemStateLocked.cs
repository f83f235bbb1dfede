/*
 * Locked state: on entry it shows the unlock panel with coin and diamond costs and the
 * bottom-floor background, and it hides the diamond option for blocks 1 to 5 of the first area.
 * Each frame it greys an unlock button while the player cannot afford it. It also applies the
 * guide rule that keeps block 2's unlock panel hidden in country 1, area 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class BlockItemStateLocked : BlockItemState
	{
		private BlockItemView m_View;
		private WorldData.BlockItemData m_Data;

		/// <summary>
		/// Last applied button states. They start true, matching a white image, so a colour is
		/// written only when affordability changes.
		/// </summary>
		private bool m_IsUnlockCoinBtnSetEnabled = true;
		private bool m_IsUnlockDiamondBtnSetEnabled = true;

		public BlockItemStateLocked(BlockStateID stateEnum) : base(stateEnum) { }

		public override void Enter(IBlockItemStateHandler handler)
		{
			m_View = handler.GetItemView();
			m_Data = handler.GetItemData();
            
			m_View.UpgradeObj.gameObject.SetActive(false);
			m_View.UnlockBlockObj.gameObject.SetActive(true);

			m_View.BlockNameText.gameObject.SetActive(true);

			m_View.UnlockCostCoinText.text = StringHelper.MinifyFormat(m_Data.GetUnlockCoinCost());
			m_View.UnlockCostDiamondText.text = m_Data.GetUnlockDiamondCost().ToString();

			m_View.BgImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_floor_bg_bottom");

            if (TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea() && m_Data.blockId <= 5)
			{
				m_View.UnlockDiamondBtn.gameObject.SetActive(false);
			}

			SetBlock2ByGuide();
		}

		public override void Exit(IBlockItemStateHandler handler) { }

		public override void Execute(IBlockItemStateHandler handler, float dt)
		{
			if (m_IsUnlockCoinBtnSetEnabled != m_Data.IsUnlockByCoinEnable())
			{
				m_IsUnlockCoinBtnSetEnabled = m_Data.IsUnlockByCoinEnable();

				m_View.UnlockCoinBtn.GetComponent<Image>().color = m_IsUnlockCoinBtnSetEnabled ? Color.white : Color.gray;
			}

			if (m_IsUnlockDiamondBtnSetEnabled != m_Data.IsUnlockByDiamondEnable())
			{
				m_IsUnlockDiamondBtnSetEnabled = m_Data.IsUnlockByDiamondEnable();

				m_View.UnlockDiamondBtn.GetComponent<Image>().color = m_IsUnlockDiamondBtnSetEnabled ? Color.white : Color.gray;
			}

			SetBlock2ByGuide();
		}

		private void SetBlock2ByGuide()
		{
			if (m_Data.countryId == 1 && m_Data.areaId == 1 && m_Data.blockId == 2)
			{
				// Block 2's unlock panel appears only once block 1 reaches SHOW_BLOCK2_LEVEL and
				// the level-5 tip guide is finished. The activeSelf check avoids calling SetActive
				// on every frame.
				bool isShowUnlockBlockObj = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1).level >= Define.SHOW_BLOCK2_LEVEL &&
				                            TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_LEVEL_5_TIP);
				if (m_View.UnlockBlockObj.gameObject.activeSelf != isShowUnlockBlockObj)
				{
					m_View.UnlockBlockObj.gameObject.SetActive(isShowUnlockBlockObj);
				}
			}
		}
	}
}
