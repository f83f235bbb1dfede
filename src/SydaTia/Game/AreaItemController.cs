/*
 * Links one map area's view to its world data record. The constructor reads the country and area
 * ids from the view, looks up the matching AreaItemData, wires the unlock, enter and area buttons
 * to commands, then builds a state machine and syncs it. Syncing picks one of four states from the
 * unlock flag, the previous area's unlock and the world's current country and area. The class
 * gives the states access to the view and the data through the handler interface. Entering or
 * unlocking changes world data, then sends an event that MapPanel listens for.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class AreaItemController : IAreaItemStateHandler
    {
        int m_CountryId;
        int m_AreaId;

        WorldData.AreaItemData m_AreaData;
        AreaItemView m_View;
        AreaItemStateMachine m_StateMachine;

        public AreaItemController(AreaItemView view)
        {
            m_View = view;
            m_CountryId = view.CountryId;
            m_AreaId = view.AreaId;
            m_AreaData = TSingleton<GameDataMgr>.S.GetWorldData().GetCountryItemData(m_CountryId).GetAreaItemData(m_AreaId);

            m_View.UnlockBtn.onClick.AddListener(() => { ExecuteUnlockAreaCmd(); });
            m_View.EnterBtn.onClick.AddListener(() => { ExecuteEnterAreaCmd(); });
            // This assigns the area button's onClick rather than adding to it, so any earlier
            // handler is replaced.
            m_View.AreaBtn.onClick = () =>
            {
                Log.i("Area btn is clicked : " + m_View.AreaBtn.name);
                ExecuteShowEnterCmd();
            };

            // Must come after the button wiring and before SyncViewWithModel, which needs the
            // machine.
            m_StateMachine = new AreaItemStateMachine(this);
            SyncViewWithModel();
        }

        public void Refresh()
        {
            SyncViewWithModel();
        }

        /// <summary>
        /// The lock state is checked first. For example, a locked area whose previous area is
        /// unlocked becomes ReadyToUnlock. An unlocked area matching both curAreaId and
        /// curCountryId becomes Focused.
        /// </summary>
        void SyncViewWithModel()
        {
            if (!m_AreaData.isUnlocked)
            {
                if (m_AreaData.IsLastAreaUnlocked())
                {
                    m_StateMachine.SetCurrentStateByID(AreaStateID.ReadyToUnlock);
                }
                else
                {
                    m_StateMachine.SetCurrentStateByID(AreaStateID.Disabled);
                }
            }
            else if (TSingleton<GameDataMgr>.S.GetWorldData().curAreaId == m_AreaId
              && TSingleton<GameDataMgr>.S.GetWorldData().curCountryId == m_CountryId)
            {
                m_StateMachine.SetCurrentStateByID(AreaStateID.Focused);
            }
            else
            {
                m_StateMachine.SetCurrentStateByID(AreaStateID.UnlockedButNotFocused);
            }
        }

        void ExecuteShowEnterCmd()
        {
            // Only shows the enter button, with no state change; the next sync re-enters a state,
            // and every state hides the button again.
            m_View.ShowEnterBtn(true);
        }

        void ExecuteEnterAreaCmd()
        {
            // World data is updated before the event goes out, so listeners that refresh see the
            // new current area.
            TSingleton<GameDataMgr>.S.GetWorldData().OnAreaChanged(m_CountryId, m_AreaId);
            TSingleton<EventSystem>.S.Send(EventID.OnChangeArea, m_CountryId, m_AreaId);
        }

        /// <summary>
        /// Having exactly the cost is enough. Coins are taken before the area is marked unlocked
        /// and the event sent.
        /// </summary>
        void ExecuteUnlockAreaCmd()
        {
			double cost = m_AreaData.GetUnlockCost();
			double coinNum = TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum();
            // Having exactly the cost is enough; with 100 coins and a cost of 100, the balance
            // drops to 0.
            if (coinNum >= cost)
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-cost);
                m_AreaData.OnAreaUnlocked();
                TSingleton<EventSystem>.S.Send(EventID.OnAreaUnlocked);
            }
            else
            {
                // On too few coins, a toast opens and no data changes.
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ToastPanel, null, "Coin not enough");
            }
        }

        public AreaItemView GetItemView()
        {
            return m_View;
        }

        public WorldData.AreaItemData GetItemData()
        {
            return m_AreaData;
        }
    }
}
