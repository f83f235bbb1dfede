/*
 * Holds global tuning values and runs two timed boosts: a money boost that sets the static
 * s_TimeScale to 2, and an experience boost that sets levelIncreaseScale to 2. Each boost keeps
 * its Timer handle, with -1 meaning none is running. A running timer is cancelled before a new one
 * is posted, and the end of each boost resets its scale to 1.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GameConfig : TSingleton<GameConfig>
    {
        private int m_SpeedUpLeftTime;
        private int m_SpeedUpInitTime;
        public float levelIncreaseScale = 1;

        public static float s_TimeScale = 1;

        // 跟随人的移动速度
        private float m_FellowMoveSpeedScaleInRemoteConfig = -1;

        /// 跟随的NPC的速度比例 必须要远程配置得到
        public float fellowMoveSpeedScaleInRemoteConfig
        {
            get
            {
                // -1 marks the value as not yet fetched. RefreshFellowSpeedScale sets 0.5, so the
                // first read returns 0.5, and the fallback to 1 below applies only if the refresh
                // leaves -1.
                if (m_FellowMoveSpeedScaleInRemoteConfig == -1)
                    RefreshFellowSpeedScale();

                if (m_FellowMoveSpeedScaleInRemoteConfig == -1)
                    m_FellowMoveSpeedScaleInRemoteConfig = 1;

                return m_FellowMoveSpeedScaleInRemoteConfig;
            }
        }

        private int m_MoneySpeedUpTimer = -1;
        private int m_ExpSpeedUpTimer = -1;

        public void Init()
        {
            // do nothing
        }

        private void RefreshFellowSpeedScale()
        {
            m_FellowMoveSpeedScaleInRemoteConfig = 0.5f;
        }

		private void HandleEvent(int eventId, params object[] param)
		{
            switch (eventId)
            {      
            }
        }

        public void StartMoneySpeedUp(int time)
        {
            if (m_MoneySpeedUpTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_MoneySpeedUpTimer);
            }

            // 时间可以叠加
            m_SpeedUpInitTime = m_SpeedUpLeftTime + time;

            // 倍速
            s_TimeScale = 2;
            TSingleton<EventSystem>.S.Send(EventID.OnMoneySpeedUp, time);

            // Posts the timer with the stacked total. For example, 10 s left plus a new 30 s gives
            // m_SpeedUpInitTime 40, and StopMoneySpeedUp ends the boost when count reaches 40.
            m_MoneySpeedUpTimer = TMonoSingleton<Timer>.S.Post2Really(StopMoneySpeedUp, 1, m_SpeedUpInitTime);
        }

        private void StopMoneySpeedUp(int count)
        {
            // The remaining time is stored so a later StartMoneySpeedUp can add it back.
            m_SpeedUpLeftTime = m_SpeedUpInitTime - count;
            if (count==m_SpeedUpInitTime)
            {
                m_MoneySpeedUpTimer = -1;
                s_TimeScale = 1;

                TSingleton<EventSystem>.S.Send(EventID.OnMoneySpeedDown);
            }
        }

        public void StartLevelSpeedUp(int time)
        {
            if (m_ExpSpeedUpTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_ExpSpeedUpTimer);
            }

            levelIncreaseScale = 2;
            // Here the duration is the second argument and 1 is the third, the reverse of the
            // money timer's call; StopLevelSpeedUp resets on its first call whatever count it
            // receives.
            m_ExpSpeedUpTimer = TMonoSingleton<Timer>.S.Post2Really(StopLevelSpeedUp, time, 1);
        }

        private void StopLevelSpeedUp(int count)
        {
            levelIncreaseScale = 1;
            m_ExpSpeedUpTimer = -1;
        }
    }
}
