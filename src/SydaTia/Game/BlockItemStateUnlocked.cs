/*
 * Unlocked state: on entry it shows the upgrade panel and name, sets the unlocked background,
 * loads the enabled and disabled upgrade button sprites, and asks a CookContent child, if there is
 * one, to check its worker's movement. After that it refreshes the level text and upgrade button
 * only while the handler's dirty flag is set, and it clears the flag itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class BlockItemStateUnlocked : BlockItemState
	{
		private BlockItemView m_View;
		private WorldData.BlockItemData m_Data;

		private Sprite m_EnableSprite;
		private Sprite m_DisableSprite;

		/// <summary>
		/// Both flags start true, so a first enable call changes no sprite and a first disable call
		/// swaps in the disabled sprite.
		/// </summary>
		private bool m_IsUpgradeBtnEnabled = true;

		private bool m_UpgradeBtnImageState = true;

		public BlockItemStateUnlocked(BlockStateID stateEnum) : base(stateEnum) { }

		public override void Enter(IBlockItemStateHandler handler)
		{
			m_View = handler.GetItemView();
			m_Data = handler.GetItemData();

			m_View.UpgradeObj.gameObject.SetActive(true);
			m_View.UnlockBlockObj.gameObject.SetActive(false);

			m_View.BlockNameText.gameObject.SetActive(true);

			m_View.BgImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_floor_bg_1");

			m_EnableSprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn");
			m_DisableSprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn_unable");

			RefreshUpgradeObj();

			CookContent worker = m_View.GetComponentInChildren<CookContent>();
			if (worker != null)
			{
				worker.WorkerCheckMove();
			}
		}

		public override void Exit(IBlockItemStateHandler handler) { }

		public override void Execute(IBlockItemStateHandler handler, float dt)
		{
			if (handler.IsDataDirty())
			{
				RefreshUpgradeObj();
				handler.SetDataDirty(false);
			}

		}

		private void RefreshUpgradeObj()
		{
			// At max level the text reads MAX and the button is shown as enabled, arrow included.
			if (m_Data.IsLevelMax())
			{
				m_View.LevelText.text = "MAX";
				EnableUpgradeBtn(true);
				return;
			}

			m_View.LevelText.text = m_Data.level.ToString();

			// Compares the cost of upgrading from the current level with the player's coins. Equal
			// counts as affordable: a cost of 100 with 100 coins enables the button.
			if (TDKitchenConfigTable.GetCost(m_Data.blockId, m_Data.level) <= TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum())
			{
				EnableUpgradeBtn(true);
			}
			else
			{
				EnableUpgradeBtn(false);
			}
		}

		/// <summary>
		/// m_IsUpgradeBtnEnabled records the last enabled state. Together with
		/// m_UpgradeBtnImageState it makes sure the sprite is only swapped on a real change.
		/// </summary>
		private void EnableUpgradeBtn(bool enable)
		{
            // The arrow is set on every call, before the early returns, so it follows enable even
            // when the sprite stays unchanged.
            m_View.ShowUpgradeArrow(enable);
            if (enable)
			{
                if (this.m_IsUpgradeBtnEnabled)
					return;

                this.m_IsUpgradeBtnEnabled = enable;

				if (!m_UpgradeBtnImageState)
					m_View.UpgradeBtn.GetComponent<Image>().sprite = m_EnableSprite;

				m_UpgradeBtnImageState = true;
			}
			else
			{
                if (!this.m_IsUpgradeBtnEnabled)
					return;

                this.m_IsUpgradeBtnEnabled = enable;

				if (m_UpgradeBtnImageState)
					m_View.UpgradeBtn.GetComponent<Image>().sprite = m_DisableSprite;

				m_UpgradeBtnImageState = false;
			}
		}
	}
}
