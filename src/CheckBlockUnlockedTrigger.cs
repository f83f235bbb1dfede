/*
 * Watches until a given world block is unlocked and a cargo-panel-close event has named that
 * block, then reports success to a listener. Start hooks Check into the app's per-frame update and
 * HandleEvent into the cargo-panel-close event. HandleEvent sets the show flag when the event
 * carries this trigger's block id, and Check polls isReady periodically, reporting each result. On
 * success both hooks are removed, while Stop removes them regardless.
 */
using SydaTia.Game;
using Ixberex;
using System;
using UnityEngine;

public class CheckBlockUnlockedTrigger : ITrigger
{
    float m_UpdateCount = 0;
    private Action<bool, ITrigger> m_Listener;
    private int blockId;
    private bool m_CanShow  = false;
    public bool isReady
    {
        get
        {
            return TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(blockId).isUnlocked && m_CanShow;
        }
    }
    public void SetParam(object[] param)
    {
        if (param[0] != null) {
            // param[0] must be a numeric string, or int.Parse throws.
            blockId = int.Parse((string)param[0]);
        }
    }
    void Check()
    {
        m_UpdateCount++;
        // The counter runs 1 to 31, so the check fires on every 31st update and then resets to 0.
        if (m_UpdateCount > 30)
        {
            Log.i("check block unlocked state");
            m_UpdateCount = 0;
            if (isReady)
            {
                m_Listener(true, this);
                TMonoSingleton<AppLoopMgr>.S.onUpdate -= Check;
                TSingleton<EventSystem>.S.UnRegister(EventID.OnCargoPanelClose, HandleEvent);
            }
            else
            {
                m_Listener(false, this);
            }
        }
    }
    public void Start(Action<bool, ITrigger> l)
    {
        m_Listener = l;
        /// 检查解锁时间比较长，可以适当降低检查频率
        TMonoSingleton<AppLoopMgr>.S.onUpdate += Check;
        TSingleton<EventSystem>.S.Register(EventID.OnCargoPanelClose, HandleEvent);
    }
    public void Stop()
    {
        TMonoSingleton<AppLoopMgr>.S.onUpdate -= Check;
        TSingleton<EventSystem>.S.UnRegister(EventID.OnCargoPanelClose, HandleEvent);
    }
    private void HandleEvent(int id, params object[] param) {
        if (param != null && blockId == (int)param[0]) {
            m_CanShow = true;
        }
    }
}
