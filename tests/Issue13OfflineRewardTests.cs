/*
 * Tests offline rewards. One host run moves the save's lastPlayTime two hours back before each
 * launch. It checks the panel's time and money, the coins saved after collecting, and that the ad
 * button pays double. The other test resumes from the background in process by calling
 * GameplayMgr's private pause handler through reflection. It then reads the panel's private reward
 * and divides out income and offline seconds, so each case compares as a plain multiplier, or as
 * null when no panel opened. ThreeFloorsIncome gives the expected income per second, and
 * SetSecondsAway sets the time away.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue13OfflineRewardTests
    {
        private static void SetSecondsAway(string dataDir, int seconds)
        {
            // Sets lastPlayTime to the current timestamp minus seconds, kept in the string form
            // the save uses, so the next launch sees that much time away.
            string path = Path.Combine(dataDir, "GameData.json");
            JObject save = JObject.Parse(File.ReadAllText(path));
            save["playerInfoData"]["lastPlayTime"] = (long.Parse(GameExtensions.GetTimeStamp()) - seconds).ToString();
            File.WriteAllText(path, save.ToString());
        }

        private static double SavedCoins(HostRun host)
        {
            // Reads the number with the invariant culture so the saved coins parse the same under
            // any machine locale.
            return double.Parse((string)JObject.Parse(File.ReadAllText(host.savePath))["playerInfoData"]["coinNumStrList"][0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Income per second of floors 1 to 3 at level 1, as the tables give it.
        /// </summary>
        private static double ThreeFloorsIncome()
        {
            // Loads the kitchen table, then adds GetIncomePerSec for blocks 1, 2 and 3, each built
            // at level 1.
            TDKitchenConfigTable.Parse(TowerSave.Table("KitchenConfig"));
            return Enumerable.Range(1, 3).Sum(block => new WorldData.BlockItemData(1, 1, block, 1, true).GetIncomePerSec());
        }

        [Fact]
        public void TwoHoursAwayShowsTheRewardCollectAddsItAndTheAdAddsTwice()
        {
            double income = ThreeFloorsIncome();
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 3, "10");
                SetSecondsAway(host.dataDir, 7200);
                host.Run("wait 3", "show OfflineRewardPanel", "click OfflineRewardPanel/m_GetMoneyBtn", "wait 2", "show TopPanel");
                Assert.Equal("Welcome Back", host.Shown("OfflineRewardPanel/m_TitleText"));
                int seconds = (int)TimeSpan.Parse(host.Shown("OfflineRewardPanel/m_TimeText")).TotalSeconds;
                // The panel time is at least the 7200 seconds set back, plus up to a minute for
                // launch and waits.
                Assert.InRange(seconds, 7200, 7260);
                // The reward is income times seconds over ten, so an income of 2 per second over
                // 7200 seconds gives 1440. It is added to the save's starting 10 coins.
                double reward = income * seconds / 10;
                Assert.Equal(reward.MinifyFormat(), host.Shown("OfflineRewardPanel/m_MoneyText"));
                Assert.Equal(10 + reward, SavedCoins(host));
                Assert.Equal((10 + reward).MinifyFormat(), host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));

                SetSecondsAway(host.dataDir, 7200);
                host.Run("wait 3", "show OfflineRewardPanel", "click OfflineRewardPanel/m_AdRateBtn", "wait 2", "show TopPanel");
                seconds = (int)TimeSpan.Parse(host.Shown("OfflineRewardPanel/m_TimeText")).TotalSeconds;
                // The second visit adds twice the fresh reward on top of the earlier total,
                // because this time the ad button is used.
                Assert.Equal(10 + reward + 2 * (income * seconds / 10), SavedCoins(host));
                Assert.Contains("AdDisplayer: OfflineBonus shows MainReward through IronSourceRewardVideoHandler", host.log);
                Assert.Contains("AdDisplayer: OfflineBonus ends, shown: True, rewarded: True", host.log);
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }

        /// <summary>
        /// Loads a save of the given floors into this process, as if the player left secondsAway ago,
        /// then resumes from the background; returns the reward of the offline panel that opened over
        /// income x seconds / 10, or null when none opened.
        /// </summary>
        private static double? RewardOnResume(int floors, int secondsAway, bool offlineAlways2X)
        {
            TowerSave.Load(floors);
            GameDataMgr data = TSingleton<GameDataMgr>.S;
            // adBoostTime starts at 10000, so the drop in it shows how many offline seconds the
            // resume counted.
            data.GetPlayerInfoData().lastPlayTime = (long.Parse(GameExtensions.GetTimeStamp()) - secondsAway).ToString();
            data.GetPlayerInfoData().adBoostTime = 10000;
            data.GetGameData().offlineAlways2X = offlineAlways2X;
            // Registers the offline panel in the UI table so the resume is able to open it.
            UIDataTable.AddPanelData(UIID.OfflinePanel, null, "GamePanels/OfflineRewardPanel", true);
            // The resume saves, so it runs with a data folder of its own.
            using (var dir = new HostRun())
            {
                // Calls the private pause handler with false as the pause argument, which makes it
                // act as a return from the background.
                dir.RunInProcess(() => typeof(GameplayMgr).GetMethod("OnGamePauseChange", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(TMonoSingleton<GameplayMgr>.S, new object[] { (int)EngineEventID.OnApplicationPauseChange, new object[] { false } }));
            }
            // The boost time must drop by the seconds away, allowing up to two seconds of drift.
            Assert.InRange(data.GetPlayerInfoData().adBoostTime, 10000 - secondsAway - 2, 10000 - secondsAway);
            AbstractPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.OfflinePanel);
            if (panel == null)
            {
                return null;
            }
            TMonoSingleton<UIMgr>.S.ClosePanel(panel);
            double reward = (double)typeof(OfflineRewardPanel).GetField("m_OffLineReward", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            // Dividing the reward by ten times the offline seconds and income leaves the
            // multiplier. Under the plain formula this gives 1, and 2 when doubled. Rounding to
            // nine places absorbs floating-point error.
            return Math.Round(reward * 10 / TMonoSingleton<GameplayMgr>.S.offlineTime / data.GetWorldData().GetTotalCoinIncreaseSpeed(), 9);
        }

        [Fact]
        public void ResumeRewardsIncomeTimesSecondsOverTenDoubledByTheDoublerFromAMinuteAndNotOnFloorOneOfTheFirstArea()
        {
            try
            {
                // With three floors, the doubler setting doubles the reward. 62 seconds away still
                // pays, while 50 seconds opens no panel. A one-floor save gets no panel; a
                // two-floor save pays.
                Assert.Equal(1, RewardOnResume(3, 3600, false));
                Assert.Equal(2, RewardOnResume(3, 3600, true));
                Assert.Equal(1, RewardOnResume(3, 62, false));
                Assert.Null(RewardOnResume(3, 50, false));
                Assert.Null(RewardOnResume(1, 3600, false));
                Assert.Equal(1, RewardOnResume(2, 3600, false));
            }
            finally
            {
                // Resets the engine loop in finally, so it runs even when an assertion fails.
                UnityEngine.EngineLoop.Reset();
            }
        }
    }
}
