using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Ends the step when the game sends the event. Param: the EventID name, e.g. "OnBlockUnlocked".
    /// </summary>
    public class WaitEventCommand : AbstractGuideCommand
    {
        private int m_EventId;

        public override void SetParam(object[] param)
        {
            m_EventId = (int)Enum.Parse(typeof(EventID), (string)param[0]);
        }

        protected override void OnStart()
        {
            TSingleton<EventSystem>.S.Register(m_EventId, OnEvent);
        }

        protected override void OnFinish(bool forceClean)
        {
            TSingleton<EventSystem>.S.UnRegister(m_EventId, OnEvent);
        }

        private void OnEvent(int key, params object[] param)
        {
            FinishStep();
        }
    }
}
