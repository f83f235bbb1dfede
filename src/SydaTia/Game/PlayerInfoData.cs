/*
 * Persists the player's currencies and counters, storing one coin balance per country as strings
 * in coinNumStrList and caching the current country's balance in m_CoinNum. Each change writes
 * back, sends an event where one applies, and marks the data dirty so the shared recorder saves
 * it.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using System.Collections.Generic;
    using UnityEngine;

    public class PlayerInfoData : DataDirtyHandler
    {

        public List<string> coinNumStrList = new List<string>();
        public int countryId;   // 玩家当前国家
        public int diamondCount;
        public int level;
        public string lastPlayTime;
        public int adBoostTime;

        private double m_CoinNum;
        private float m_LastSendEventTime;

        public PlayerInfoData() { }

        public void SetDefaultValue()
        {
            // Creates one entry per country (a single one, for country 1), matching the default
            // countryId of 1.
            for (int i = 0; i < Define.COUNTRY_NUM; i++)
            {
                coinNumStrList.Add(Define.DEFAULT_COIN_NUM.ToString());
            }

            m_CoinNum = Define.DEFAULT_COIN_NUM;
            countryId = 1;
            diamondCount = Define.DEFAULT_DIAMOND_NUM;
            level = 1;
            adBoostTime = 0;
            lastPlayTime = "0";
            SetDataDirty();
        }

        public void Init()
        {
            // countryId is 1-based while the list is 0-based, so country 1 reads index 0.
            m_CoinNum = double.Parse(coinNumStrList[countryId - 1]);
        }

        public double GetCoinNum()
        {
            return m_CoinNum;
        }

        public int GetDiamondNum()
        {
            return diamondCount;
        }

        public void AddCoinNum(double delta)
        {
            // Spending more than the player holds is logged and then clamped: 50 coins with delta
            // -80 ends at 0, not -30.
            if(m_CoinNum < -delta)
            {
                Log.e(m_CoinNum + "/" + delta + "/");
            }

            m_CoinNum += delta;
            if (m_CoinNum < 0)
            {
                m_CoinNum = 0;
            }

            // 记录
            if (delta > 0)
            {
                // Only gains are passed to the world data's AddGetMoney tally.
                TSingleton<GameDataMgr>.S.GetWorldData().AddGetMoney(delta);
            }

            // 实际金额
            coinNumStrList[countryId - 1] = m_CoinNum.ToString();

            m_LastSendEventTime = Time.time;
            TSingleton<EventSystem>.S.Send(EventID.OnAddCoinNum);
            SetDataDirty();
        }

        public void AddDiamondNum(int delta)
        {
            diamondCount += delta;
            if (diamondCount < 0)
            {
                diamondCount = 0;
            }

            TSingleton<EventSystem>.S.Send(EventID.OnAddDiamondNum);
            SetDataDirty();
        }

        public void SetLastPlayTime(string time)
        {
            // Times are compared as whole numbers, so a later value replaces lastPlayTime and an
            // older or equal one is ignored; the default "0" lets the first positive value
            // through.
            if (long.Parse(time) > long.Parse(lastPlayTime))
            {
                lastPlayTime = time;
                SetDataDirty();
            }
        }

        public void AddAdBoostTime(int delta)
        {
            adBoostTime += delta;

            // Negative totals are floored at 0, as diamonds are.
            if (adBoostTime < 0)
            {
                adBoostTime = 0;
            }

            SetDataDirty();
        }

        public int GetAdBoostTime()
        {
            return adBoostTime;
        }
    }
}
