using System;

namespace Ixberex
{
    /// <summary>
    /// Counts a span of seconds down in steps of interval through Timer. Each step reports the
    /// seconds left through timerTickAction; reaching zero stops it and fires timerReachAction.
    /// </summary>
    public class CustomTimer
    {
        private float m_RemainTime;
        private float m_Interval;
        private int m_TimerId = -1;

        public event Action<float> timerTickAction;
        public event Action timerReachAction;

        public CustomTimer(float totalTime, float interval)
        {
            m_RemainTime = totalTime;
            m_Interval = interval;
        }

        public void StartTimer()
        {
            Timer.S.Cancel(m_TimerId);
            m_TimerId = Timer.S.Post2Really(OnTick, m_Interval, -1);
        }

        /// <summary>
        /// The end moved later by addTime seconds; endTime is the new end in seconds since 1970,
        /// which the caller passes along and the count does not need.
        /// </summary>
        public void UpdateTimer(int addTime, long endTime)
        {
            m_RemainTime += addTime;
        }

        private void OnTick(int count)
        {
            m_RemainTime -= m_Interval;
            if (m_RemainTime > 0)
            {
                if (timerTickAction != null)
                {
                    timerTickAction(m_RemainTime);
                }
                return;
            }
            m_RemainTime = 0;
            Timer.S.Cancel(m_TimerId);
            m_TimerId = -1;
            if (timerTickAction != null)
            {
                timerTickAction(0);
            }
            if (timerReachAction != null)
            {
                timerReachAction();
            }
        }
    }
}
