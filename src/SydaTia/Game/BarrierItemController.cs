/*
 * Drives one barrier item on the main game panel by filling its view texts, wiring its four
 * buttons and keeping a BarrierItemStateMachine in step with the barrier's data. Init(view,
 * barrierId) has to run before Update or Release, because it creates the data object and the state
 * machine that both of them use. Most inputs end in RefreshState: the unlock and pass buttons, a
 * block-unlocked event, and an ad or diamond discount that finishes the wait. RefreshState derives
 * the wanted state from GetStateId. Update only does work while the state is Unlocked. Release
 * removes the event handlers and exits the current state.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BarrierItemController : IEntityController, IBarrierItemStateHandler
    {
        /// <summary>
        /// Config and save key of this barrier; it is passed once to BarrierItemData, which reads
        /// its cost, times and saved record by it.
        /// </summary>
        int m_BarrierId;

        BarrierItemView m_View;
        BarrierItemData m_Data;

        BarrierItemStateMachine m_StateMachine;

        /// <summary>
        /// Sets the fields and then calls Init(), which reads m_View and m_Data, so these
        /// assignments must stay first.
        /// </summary>
        public void Init(BarrierItemView view, int barrierId)
        {
            m_BarrierId = barrierId;
            m_View = view;
            m_Data = new BarrierItemData(m_BarrierId);
            // The controller is the state handler, so the states reach the view, the data and this
            // object through GetItemView, GetItemData and GetController.
            m_StateMachine = new BarrierItemStateMachine(this);

            Init();
        }

        public void Init()
        {
            m_View.UnlockBtnText.text = TDLanguageTable.Get("MainGamePanel_RemoveBarrier");
            m_View.UnlockCost.text = StringHelper.MinifyFormat(m_Data.UnlockCost);
            m_View.UnlockTotalTime.text = DateFormatHelper.FormatTime((int)m_Data.TotalUnlockWaitTime);

            m_View.PassBtnText.text = TDLanguageTable.Get("MainGamePanel_RemoveBarrierFinished");

            // Diamond price is the remaining wait divided by DIAMOND_TO_SECOND with integer
            // division, so a partial unit is free: with a ratio of 60, 250 seconds left costs 4.
            // ExecuteDiamondDiscountCmd parses this text back as the price, so it must stay a
            // plain integer.
            m_View.WaitDiamondBtnText.text = (m_Data.UnlockWaitTime / Define.DIAMOND_TO_SECOND).ToString();

            // Under an hour the discount is shown in whole minutes, truncated (1800 gives "- 30").
            // From an hour up it is shown in fractional hours (5400 gives "- 1.5").
            if (m_Data.ADDiscountTime < 3600)
            {
                int minute = m_Data.ADDiscountTime / 60;

                m_View.WaitADBtnText.text = "- " + minute.ToString() + TDLanguageTable.Get("Minute");
            }
            else
            {
                float hours = m_Data.ADDiscountTime / 3600f;

                m_View.WaitADBtnText.text = "- " + hours.ToString() + TDLanguageTable.Get("Hours");
            }

            m_View.UnlockBtn.onClick.AddListener(ExecuteUnlockCmd);
            m_View.WaitADBtn.onClick.AddListener(ExecuteADDiscountCmd);
            m_View.WaitDiamondBtn.onClick.AddListener(ExecuteDiamondDiscountCmd);
            m_View.PassBtn.onClick.AddListener(ExecutePassCmd);

            // Handlers are registered before the first RefreshState, so a coin or block change
            // after this point is not missed.
            RegisterEvents();

            // Picks the starting state from the saved data; currentStateID is None until now, so
            // any derived id differs from it and gets entered.
            RefreshState();
        }

        /// <summary>
        /// Must be called before the item is dropped, or the event system keeps calling HandleEvent
        /// on this controller.
        /// </summary>
        public void Release()
        {
            UnregisterEvents();
            // Leaving the state stops the Unlocked countdown timer of this controller.
            m_StateMachine.currentState.Exit(this);
        }

        public void Update()
        {
            // Only the Unlocked state has per-frame work (progress bar and countdown text), and it
            // moves on to WaitDone once the countdown has reached zero.
            if (m_StateMachine.currentStateID != BarrierStateID.Unlocked)
            {
                return;
            }

            // Runs the Unlocked state's Execute, which redraws the progress bar, the countdown and
            // the diamond price.
            m_StateMachine.UpdateState(Time.deltaTime);
            // Checked after each tick. Once the wait is done, RefreshState moves away from
            // Unlocked, and the early return above then stops this polling.
            if (m_Data.IsWaitDone)
            {
                RefreshState();
            }
        }

        private void RegisterEvents()
        {
            // Both events go to the one HandleEvent, which switches on the id; UnregisterEvents
            // must list the same pairs.
            TSingleton<EventSystem>.S.Register(EventID.OnBlockUnlocked, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
        }

        private void UnregisterEvents()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockUnlocked, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
        }

        /// <summary>
        /// The params from the event system are not used by either case.
        /// </summary>
        private void HandleEvent(int id, params object[] param)
        {
            switch ((EventID)id)
            {
                // Another block being unlocked can change GetMaxUnlockedBlockId, so the state is
                // derived again, for example from WaitToShow to Locked.
                case EventID.OnBlockUnlocked:
                    {
                        RefreshState();
                    }
                    break;
                // Any change in coins re-checks whether the unlock button can be pressed; the
                // state is left as it is.
                case EventID.OnAddCoinNum:
                    {
                        double cost = m_Data.UnlockCost;
                        // Matches the purchase check: an exact balance is enough.
                        bool enabled = (TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= cost);
                        m_View.SetUnlockBtnEnabled(enabled);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 购买解锁关卡
        /// </summary>
        private void ExecuteUnlockCmd()
        {
            // Checks coins, deducts the cost, logs the analytics event, marks the barrier unlocked
            // and re-derives the state. When coins are short, only a toast is shown and nothing
            // changes.
            double cost = m_Data.UnlockCost;
            bool coinEnough = TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= cost;
            if (!coinEnough)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ToastPanel, null, TDLanguageTable.Get("Toast_GoldNotEnough"));
                return;
            }

            // Spends coins by adding the negative cost.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-cost);
            Dictionary<string, string> customParams = new Dictionary<string, string>();
            // item_id is country_area_barrier_true_Start; ExecutePassCmd sends the same id ending
            // in End.
            customParams.Add("item_id", $"{ m_Data.GetCountryId() }_{ m_Data.GetAreaId() }_{ m_Data.GetBarrierId()}_true_Start");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEventWithAppsflyer("w_stage_unlock", null, customParams);

            // The setter only acts on true and forwards to the saved record's OnUnlocked.
            m_Data.IsUnlocked = true;

            RefreshState();
        }

        /// <summary>
        /// 减少关卡解锁时间
        /// </summary>
        private void ExecuteADDiscountCmd()
        {
            // With no ad ready, the click is ignored and no sound plays.
            if (!TSingleton<AdsMgrExtend>.S.AdsIsReadyByName())
            {
                return;
            }

            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            AdDisplayer.Builder()
                .SetForceShow(true)
                .SetOnAdShowResultCallback(OnAdComplete)
                .SetPlacementID("MainReward")
                .Show("BarrierADDiscount");
        }

        /// <summary>
        /// The discount is applied only when the ad both showed and granted its reward. If time
        /// still remains, the state is left alone and the Unlocked timer keeps counting.
        /// </summary>
        private void OnAdComplete(bool isShowSuccess, bool isRewardSuccess, string rewardId)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                bool waitDone = m_Data.SubWaitTime(m_Data.ADDiscountTime);
                if (waitDone)
                {
                    RefreshState();
                }
            }
        }

        /// <summary>
        /// 使用钻石减少关卡解锁时间
        /// </summary>
        private void ExecuteDiamondDiscountCmd()
        {
            // The price is read back from the button text, which Init and the Unlocked state keep
            // set to the remaining wait in diamond units.
            int diamondNum = int.Parse(m_View.WaitDiamondBtnText.text);
            if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().diamondCount >= diamondNum)
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(-diamondNum);

                //使用钻石特效播放
                TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("UseDiamondEffect", m_View.WaitDiamondBtn.transform.position, 1.0f, m_View.transform
                    , TMonoSingleton<UIMgr>.S.FindPanel(UIID.MainGamePanel).maxSortingOrder);
                // Subtracts the whole remaining wait, so the result is expected to finish the wait
                // and move to WaitDone.
                bool waitDone = m_Data.SubWaitTime(m_Data.UnlockWaitTime);
                if (waitDone)
                {
                    RefreshState();
                }
            }
            else
            {
                // With too few diamonds, a confirm panel opens whose shop button opens ShopPanel;
                // no diamonds or wait time change.
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ConfirmPanel, null, new ConfirmPanelData(
                    string.Empty,
                    "shop_diamond_no",
                    TDLanguageTable.Get("NoDiamond_Title"),
                    TDLanguageTable.Get("NoDiamond_Content"),
                    TDLanguageTable.Get("NoDiamond_BtnShop"),
                    null,
                    () =>
                    {
                        TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, 0.75f);
                    }
                ));
            }
        }

        /// <summary>
        /// 立即通过本关卡
        /// </summary>
        private void ExecutePassCmd()
        {
            // Logs the End analytics event, marks the record passed and re-derives the state. That
            // leads to Passed, which hides and destroys the view.
            Dictionary<string, string> customParams = new Dictionary<string, string>();
            customParams.Add("item_id", $"{ m_Data.GetCountryId() }_{ m_Data.GetAreaId() }_{ m_Data.GetBarrierId()}_true_End");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEventWithAppsflyer("w_stage_unlock", null, customParams);

            m_Data.OnPassed();

            RefreshState();
        }

        /// <summary>
        /// GetItemView, GetItemData and GetController serve the state handler interface used by the
        /// barrier states.
        /// </summary>
        public BarrierItemView GetItemView()
        {
            return m_View;
        }

        public BarrierItemData GetItemData()
        {
            return m_Data;
        }

        public BarrierItemController GetController()
        {
            return this;
        }

        /// <summary>
        /// Switches only when the derived id differs from the current one, so repeated refreshes
        /// for the same data do not restart a state.
        /// </summary>
        private void RefreshState()
        {
            BarrierStateID stateId = GetStateId();
            if (m_StateMachine.currentStateID != stateId)
            {
                m_StateMachine.SetCurrentStateByID(stateId);
            }
        }

        /// <summary>
        /// 根据数据得到其进入状态
        /// </summary>
        /// <returns></returns>
        private BarrierStateID GetStateId()
        {
            // Decision order: if the barrier's block is beyond the furthest unlocked block, the
            // result is WaitToShow. Otherwise a barrier that is not unlocked is Locked, whether
            // its block is the current one or already passed. An unlocked barrier is Passed, else
            // WaitDone, else Unlocked. Example: with max block 3, a barrier in block 5 is
            // WaitToShow, and an unlocked one in block 2 with time left is Unlocked.
            int blockId = TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId();
            int curBlockId = m_Data.GetBlockId();

            if (blockId < curBlockId)
            {
                return BarrierStateID.WaitToShow;
            }
            else if (blockId == curBlockId && !m_Data.IsUnlocked)
            {
                return BarrierStateID.Locked;
            }
            else
            {
                if (m_Data.IsUnlocked)
                {
                    if (m_Data.IsPassed)
                    {
                        return BarrierStateID.Passed;
                    }
                    else if (m_Data.IsWaitDone)
                    {
                        return BarrierStateID.WaitDone;
                    }
                    else
                    {
                        return BarrierStateID.Unlocked;
                    }
                }
                else
                {
                    return BarrierStateID.Locked;
                }
            }
        }
    }
}
