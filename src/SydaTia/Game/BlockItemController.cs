/*
 * Drives one block row of the world. Init(view, id) fetches the block's saved data and builds its
 * state machine, and the parameterless Init registers for game events, wires the buttons, loads
 * the content prefab and picks the starting state. Currency, unlock, upgrade and barrier events
 * mark the data dirty, and unlocks and barrier passes also recompute the state. Update then ticks
 * the Locked or Unlocked state every frame. The controller is the handler given to each state,
 * supplying the view, the data and the dirty flag, and Release unregisters the same events and
 * guide observer.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class BlockItemController : IEntityController, IBlockItemStateHandler, IGuideObserver
	{
		private int m_BlockId = 0;
		private WorldData.BlockItemData m_Data = null;
		private BlockContent m_Block = null;
		private BlockItemView m_View = null;
		private BlockItemStateMachine m_StateMachine = null;

		private bool m_IsDataDirty = false;

		/// <summary>
		/// Call this overload first: the parameterless Init reads m_View and m_Data and would fail
		/// while they are still null.
		/// </summary>
		public void Init(BlockItemView view, int id)
		{
			m_BlockId = id;
			m_View = view;
			m_Data = TSingleton<GameDataMgr>.S.GetGameData().worldData.GetBlockItemData(id);
			m_StateMachine = new BlockItemStateMachine(this);
			Init();
		}

		public void Init()
		{
			RegistEvent();

			m_View.BlockNameText.text = m_Data.blockId.ToString();
			m_View.LevelTitleText.text = TSingleton<LanuageHelper>.S.level;
			
			m_View.GoldUnlockTitle.text = TDLanguageTable.Get("KitchenPanel_UnlockTitle");
			m_View.DiamondUnlockTitle.text = TDLanguageTable.Get("KitchenPanel_UnlockTitle");

			m_View.UpgradeBtn.onClick.AddListener(ExecuteUpgradeCmd);
			m_View.UnlockCoinBtn.onClick.AddListener(ExecuteUnlockByCoinCmd);
			m_View.UnlockDiamondBtn.onClick.AddListener(ExecuteUnlockByDiamondCmd);

			m_View.transform.name = "block" + m_BlockId;
			
			LoadContent(m_BlockId);

			RefreshState();

			// Only the first area of the first country takes part in the guide; Release uses the
			// same test to remove the observer.
			if (TSingleton<GameDataMgr>.S.GetWorldData().curCountryId == 1 && TSingleton<GameDataMgr>.S.GetWorldData().curAreaId == 1)
			{
				TSingleton<GuideObjectMgr>.S.AddObserver(this);
			}
		}

		/// <summary>
		/// Switches only when the computed target differs, so the current state's Enter, which
		/// rebuilds the row's widgets, is not run again for nothing.
		/// </summary>
		private void RefreshState()
		{
			BlockStateID targetState = GetStateId();
			if(m_StateMachine.currentStateID != targetState)
			{
				m_StateMachine.SetCurrentStateByID(targetState);
			}
		}

		/// <summary>
		/// Unlocked data gives Unlocked. Otherwise only the block right after the highest unlocked
		/// one can be Locked, and only if no unpassed barrier follows that block. Example: highest
		/// unlocked is 3 and this is block 4. It is Hide if the barrier after 3 is not passed, and
		/// Locked if there is no barrier or it is passed. Block 5 is Hide either way.
		/// </summary>
		private BlockStateID GetStateId()
		{
			if(m_Data.isUnlocked)
			{
				return BlockStateID.Unlocked;
			}

			int maxUnlockedBlockId = TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId();
			if (maxUnlockedBlockId == m_Data.blockId - 1)
			{
				WorldData.BarrierItemData barrierItemData = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetBarrierAfterThisBlock(maxUnlockedBlockId);
				if (barrierItemData != null && !barrierItemData.isPassed)
				{
					return BlockStateID.Hide;
				}
				else
				{
					return BlockStateID.Locked;
				}
			}
			else
			{
				return BlockStateID.Hide;
			}
		}

		public void Release()
		{
			UnRegistEvent();

			if (TSingleton<GameDataMgr>.S.GetWorldData().curCountryId == 1 && TSingleton<GameDataMgr>.S.GetWorldData().curAreaId == 1)
			{
				TSingleton<GuideObjectMgr>.S.RemoveObserver(this);
			}
		}

		private void RegistEvent()
		{
			TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
			TSingleton<EventSystem>.S.Register(EventID.OnAddDiamondNum, HandleEvent);
			TSingleton<EventSystem>.S.Register(EventID.OnBlockUnlocked, HandleEvent);
			TSingleton<EventSystem>.S.Register(EventID.OnBlockUpgraded, HandleEvent);
			TSingleton<EventSystem>.S.Register(EventID.OnBarrierPassed, HandleEvent);
		}

		private void UnRegistEvent()
		{
			TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
			TSingleton<EventSystem>.S.UnRegister(EventID.OnAddDiamondNum, HandleEvent);
			TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockUnlocked, HandleEvent);
			TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockUpgraded, HandleEvent);
			TSingleton<EventSystem>.S.UnRegister(EventID.OnBarrierPassed, HandleEvent);
		}

		private void LoadContent(int id)
		{
			const string prefabName = "Cook_Content";

			GameObject content = TSingleton<WorldController>.S.LoadContent(id, prefabName, m_View.UpgradeObj);

            var rt = content.GetComponent<RectTransform>();

			rt.localScale = new Vector3(1, 1f, 1);
			rt.localEulerAngles = Vector3.zero;
			rt.anchoredPosition3D = Vector3.zero;

			m_Block = content.GetComponent<BlockContent>();
			m_Block.Init(id, m_View);
		}

		/// <summary>
		/// Coin, diamond and upgrade events only mark the data dirty, so the Unlocked state
		/// rechecks affordability on its next Execute. Unlocks and barrier passes can change which
		/// block comes next, so they also recompute the state.
		/// </summary>
		private void HandleEvent(int id, params object[] param)
		{
			EventID eventId = (EventID)id;
			switch (eventId)
			{
				case EventID.OnAddCoinNum:
				case EventID.OnAddDiamondNum:
					SetDataDirty(true);
					break;
				case EventID.OnBlockUnlocked:
				case EventID.OnBarrierPassed:
					SetDataDirty(true);
					RefreshState();
					break;
				case EventID.OnBlockUpgraded:
					SetDataDirty(true);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Hide has no per-frame work, so only Locked and Unlocked are ticked.
		/// </summary>
		public void Update()
		{
			if (m_StateMachine.currentStateID == BlockStateID.Locked || m_StateMachine.currentStateID == BlockStateID.Unlocked)
			{
				m_StateMachine.UpdateState(Time.deltaTime);
			}
		}

		public BlockItemView GetItemView()
		{
			return m_View;
		}

		private void ExecuteUnlockByDiamondCmd()
		{
			// When diamonds are short, nothing is spent; a confirm panel opens instead, and its
			// button opens the shop.
			if (!m_Data.IsUnlockByDiamondEnable())
			{
				TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
				var confirmPanelData = new ConfirmPanelData(string.Empty, "shop_diamond_no", TDLanguageTable.Get("NoDiamond_Title"), TDLanguageTable.Get("NoDiamond_Content"), TDLanguageTable.Get("NoDiamond_BtnShop"),
					null, () =>
					{
						TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, 0.75f);
					});
				TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ConfirmPanel, null, confirmPanelData);
				return;
			}

			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("item_id", m_Data.countryId + "_" + m_Data.areaId + "_" + m_Data.blockId + "_false");
			dic.Add("type", "diamond");
			TMonoSingleton<DataAnalysisMgr>.S.CustomEventWithAppsflyer("w_stage_unlock", null, dic);
			TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Positive");
			// The cost is taken by adding its negative.
			TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(-m_Data.GetUnlockDiamondCost());
			DoUnlockBlock();
		}

		private void ExecuteUnlockByCoinCmd()
		{
			if (!m_Data.IsUnlockByCoinEnable())
			{
				TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
				TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ToastPanel, null, TDLanguageTable.Get("Toast_GoldNotEnough"));
				return;
			}

			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("item_id", m_Data.countryId + "_" + m_Data.areaId + "_" + m_Data.blockId + "_false");
			dic.Add("type", "coin");
			TMonoSingleton<DataAnalysisMgr>.S.CustomEventWithAppsflyer("w_stage_unlock", null, dic);
			TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Positive");
			TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-m_Data.GetUnlockCoinCost());
			DoUnlockBlock();
		}

		/// <summary>
		/// Shared tail of both unlock paths. The effect plays at the coin button even for diamond
		/// unlocks. The state is set to Unlocked before OnBlockUnlocked is sent, so when this
		/// controller's own HandleEvent receives the event, RefreshState finds nothing to change.
		/// </summary>
		private void DoUnlockBlock()
		{
			TSingleton<FloorMgr>.S.AddFloorPos(m_View.transform.localPosition);
			
			TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("UseGoldEffect", m_View.UnlockCoinBtn.transform.position, 1f, m_View.transform, TMonoSingleton<UIMgr>.S.FindPanel(UIID.MainGamePanel).maxSortingOrder);

			m_Data.OnBlockUnlocked();
			m_StateMachine.SetCurrentStateByID(BlockStateID.Unlocked);
			TSingleton<EventSystem>.S.Send(EventID.OnBlockUnlocked, m_Data.blockId);
			TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.TipPanel, null, m_Data.GetBlockIdInWorld());
		}

		private void ExecuteUpgradeCmd()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
			TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.PopBlockUpgradePanel, null, m_Data);
		}

		public WorldData.BlockItemData GetItemData()
		{
			return m_Data;
		}

		/// <summary>
		/// Dirty flag shared with the Unlocked state, which clears it after refreshing the upgrade
		/// widgets.
		/// </summary>
		public bool IsDataDirty()
		{
			return m_IsDataDirty;
		}

		public void SetDataDirty(bool dirty)
		{
			m_IsDataDirty = dirty;
		}

		public void InitObjectByGuideStep()
		{
			SetBlock1ByGuide();
		}

		public void OnGuideStepChanged()
		{
			SetBlock1ByGuide();
		}

		/// <summary>
		/// Guide rule for block 1 only. It stays hidden until the show-monster guide is finished,
		/// then stays Locked until the first-unlock guide is finished. After both, the state is
		/// left as it is.
		/// </summary>
		private void SetBlock1ByGuide()
		{
			if (m_Data.blockId == 1)
			{
				if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_SHOW_MONSTER))
				{
					m_StateMachine.SetCurrentStateByID(BlockStateID.Hide);

				}
				else if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_FIRST_BLOCK_UNLOCK))
				{
					m_StateMachine.SetCurrentStateByID(BlockStateID.Locked);
				}
			}
		}
	}
}
