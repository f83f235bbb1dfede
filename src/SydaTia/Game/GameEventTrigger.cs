using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Ready once the game has sent the event since Start, and reports it then. Param: the EventID
    /// name, e.g. "OnShopBtnShowed".
    /// </summary>
    public class GameEventTrigger : ITrigger
    {
        private int m_EventId;
        private bool m_IsReady;
        private Action<bool, ITrigger> m_Listener;

        public bool isReady
        {
            get { return m_IsReady; }
        }

        public void SetParam(object[] param)
        {
            m_EventId = (int)Enum.Parse(typeof(EventID), (string)param[0]);
        }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register(m_EventId, OnEvent);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(m_EventId, OnEvent);
        }

        private void OnEvent(int key, params object[] param)
        {
            m_IsReady = true;
            m_Listener(true, this);
        }
    }
}
