/*
 * Sends one-off analytics events for players who keep watching reward videos. Init builds nine
 * rules from three day numbers (3, 4, 5) and three video-count thresholds (20, 30, 40).
 * OnShowADEnd then checks each rule against the days since first launch and the total reward-video
 * count, both read from PlayerPrefs. Each rule stores a sent flag in PlayerPrefs, so an event
 * fires at most once even across restarts. Init must run before OnShowADEnd, otherwise the list is
 * empty and nothing is sent.
 */
using Ixberex;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace SydaTia.Game
{
    public class CustomEventHelper : TSingleton<CustomEventHelper>
    {
        /// <summary>
        /// PlayerPrefs key under which the first-launch date is kept as an invariant-culture
        /// yyyy-MM-dd string.
        /// </summary>
        const string KEY_APP_INSTALL_TIME = "key_install1027";
        List<BuyPlayerEventData> m_buyPlayerEventDataList = new List<BuyPlayerEventData>();

        public void Init()
        {
            // Clearing first stops repeated Init calls from duplicating rules. Each new rule
            // reloads its sent flag from PlayerPrefs.
            m_buyPlayerEventDataList.Clear();
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(3, 20));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(3, 30));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(3, 40));

            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(4, 20));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(4, 30));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(4, 40));

            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(5, 20));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(5, 30));
            m_buyPlayerEventDataList.Add(new BuyPlayerEventData(5, 40));
        }

        public void OnShowADEnd()
        {
            int installDays = GetInstallDays();
            int totalRewardVideoCount = GetTotalRewardVideoCount();  // 玩家累计摇奖次数

            // Each rule's window spans its threshold plus nine (20–29, 30–39, 40–49), so for a
            // given day and count at most one rule matches.
            foreach (var buyPlayerEventData in m_buyPlayerEventDataList)
            {
                if (buyPlayerEventData.IsThisEventShouldBeSent(installDays, totalRewardVideoCount))
                {
                    buyPlayerEventData.SendEvent();
                }
            }
        }

        private int GetTotalRewardVideoCount()
        {
            // Returns 0 when the key has never been written.
            int count = PlayerPrefs.GetInt("Reward0", 0);

            Log.i("Reward video count is: " + count);

            return count;
        }
        
        private int GetInstallDays()
        {
            string installTimeStr = PlayerPrefs.GetString(KEY_APP_INSTALL_TIME, String.Empty);
            if(string.IsNullOrEmpty(installTimeStr))
            {
                // The first call stamps today as the install date, and only the date part is kept,
                // in a form that reads back whatever the device's culture becomes.
                installTimeStr = System.DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                PlayerPrefs.SetString(KEY_APP_INSTALL_TIME, installTimeStr);
                PlayerPrefs.Save();
            }

            // The date is parsed with the same invariant culture it was written with, so a change
            // of device locale doesn't break the read.
            DateTime installTime = DateTime.Parse(installTimeStr, CultureInfo.InvariantCulture);
            
            int retainDays = GetPassDay(installTime);
            // Day counts above 30 read as 30.
            if(retainDays > 30)
            {
                retainDays = 30;
            }

            return retainDays;
        }

        private int GetPassDay(DateTime time)
        {
            DateTime now = DateTime.Now;
            // Compares calendar dates only, so a first launch late yesterday and a check early
            // today gives 1.
            return (now.Date - time.Date).Days;
        }

        /// <summary>
        /// One rule: a day number, a video-count threshold, an event name built from both (day 3
        /// with 20 gives "HQU3_20"), and a sent flag persisted under that same name.
        /// </summary>
        public class BuyPlayerEventData
        {
            public int retainDay;
            public int rewardVideoCount;
            public string eventName;

            public bool isEventSent;

            public BuyPlayerEventData(int retainDay, int rewardVideoCount)
            {
                this.retainDay = retainDay;

                this.rewardVideoCount = rewardVideoCount;

                eventName = "HQU" + retainDay + "_" + rewardVideoCount;

                isEventSent = PlayerPrefs.GetInt(eventName, 0) == 1;
            }

            public bool IsThisEventShouldBeSent(int retainDay, int rewardVideoCount)
            {
                // Example: the rule for day 3 with threshold 30 matches counts 30 through 39 on
                // day 3. A count of 40 on day 3 matches the 40 rule instead.
                return this.retainDay == retainDay && rewardVideoCount >= this.rewardVideoCount && rewardVideoCount <= this.rewardVideoCount + 9;
            }

            public void SendEvent()
            {
                // The flag is set and stored before the event goes out, so later matching ads send
                // nothing more for this rule.
                if (!isEventSent)
                {
                    isEventSent = true;

                    PlayerPrefs.SetInt(eventName, 1);

                    DataAnalysisMgr.S.CustomEventWithAppsflyer(eventName);
                    
                    Log.i(eventName + " is sent");
                }
            }
        }
    }
}
