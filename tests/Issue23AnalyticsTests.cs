/*
 * Tests analytics and remote config. Host runs check that remote values load and that top bar
 * clicks and a block unlock log their analytics and AppsFlyer events, and another run counts
 * rewarded ads three days after install. In-process tests cover reading the install day across
 * cultures, the A/B test defaults and the counts that send a retention event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue23AnalyticsTests
    {
        [Fact]
        public void RemoteValuesLoadAtStartAndTopBarClicksAndUnlocksSendTheirEvents()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 5, "1000000");
                // The first save is not the guides-done save of the second run, and the two unlock
                // events differ in their item_id endings accordingly.
                host.Run("wait 3", "click TopPanel/m_ShopBtn", "click TopPanel/m_AddMoneyBtn", "click BarrierItem/m_UnlockBtn");
                Assert.Contains("ABTestMgr: remote values loaded: 0", host.log);
                Assert.Contains("[Analytics] Main_ui_button_click", host.log);
                Assert.Contains("[Analytics] ShopClick", host.log);
                Assert.Contains("[Analytics] AddCoinClick", host.log);
                Assert.Contains("[AppsFlyer] w_stage_unlock { item_id=1_1_1_true_Start }", host.log);
            }
            using (var host = new HostRun())
            {
                TowerSave.WriteGuidesDone(host.dataDir);
                host.Run("wait 3", "click block1/m_UnlockCoinBtn");
                Assert.Contains("[Analytics] w_stage_unlock { item_id=1_1_1_false type=coin }", host.log);
                Assert.Contains("[AppsFlyer] w_stage_unlock { item_id=1_1_1_false type=coin }", host.log);
            }
        }

        [Fact]
        public void TwentyRewardedAdsOnTheThirdDaySendHqu3_20Once()
        {
            using (var host = new HostRun())
            {
                // The install day is stored as yyyy-MM-dd, three days before now.
                string installDay = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd");
                TowerSave.WriteGuidesDone(host.dataDir, "\"key_install1027\": \"" + installDay + "\"");
                // Repeat yields 21 pairs of ad watch and 0.2-second wait, and SelectMany flattens
                // them into one command list.
                host.Run(new[] { "wait 3", "click TopPanel/m_BoostBtn", "wait 1" }
                    .Concat(Enumerable.Repeat(new[] { "click ADIncreaseIncomePanel/m_AdWatchBtn", "wait 0.2" }, 21).SelectMany(c => c)).ToArray());
                Assert.Contains("\"Reward0\": 21", File.ReadAllText(Path.Combine(host.dataDir, "PlayerPrefs.json")));
                Assert.Single(Regex.Matches(host.log, @"\[AppsFlyer\] HQU"));
                int sent = host.log.IndexOf("[AppsFlyer] HQU3_20");
                // HQU3_20 is sent exactly once, after the count of 20 is logged and before the
                // count of 21.
                Assert.InRange(sent, host.log.IndexOf("Reward video count is: 20"), host.log.IndexOf("Reward video count is: 21"));
            }
        }

        [Fact]
        public void TheInstallDayStampedUnderOneCultureIsReadUnderAnother()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            using (var dir = new HostRun())
            {
                dir.RunInProcess(() =>
                {
                    try
                    {
                        // With an empty install day, the first call stamps it under de-DE, and the
                        // second call under en-US must read it back without throwing.
                        PlayerPrefs.SetString("key_install1027", "");
                        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                        TSingleton<CustomEventHelper>.S.OnShowADEnd();
                        CultureInfo.CurrentCulture = new CultureInfo("en-US");
                        Assert.Null(Record.Exception(() => TSingleton<CustomEventHelper>.S.OnShowADEnd()));
                    }
                    finally
                    {
                        // The current culture is changed for this thread, so finally puts back the
                        // culture saved at the start.
                        CultureInfo.CurrentCulture = culture;
                    }
                });
            }
        }

        [Fact]
        public void AbTestReadsGiveTheTableDefaultsUnlessARemoteValueCame()
        {
            TDRemoteConfigTable.Parse(TowerSave.Table("RemoteConfig"));
            // With no remote values, LoadRemoteValues still calls back, and the actors give the
            // table defaults.
            RemoteConfig.values.Clear();
            bool loaded = false;
            TSingleton<ABTestMgr>.S.LoadRemoteValues(() => loaded = true);
            Assert.True(loaded);
            Assert.Equal("BlockInfoConfig", AbTestActor.GetBlockTableName());
            Assert.False(AbTestActor.IsTutorialChanged());
            Assert.False(AbTestActor.IsInMapTest());

            RemoteConfig.values["map_test"] = "true";
            TSingleton<ABTestMgr>.S.LoadRemoteValues(() => { });
            // Clearing the values after the load leaves map_test true, so loaded values last until
            // the next load; the final load restores the defaults for later tests.
            RemoteConfig.values.Clear();
            Assert.True(AbTestActor.IsInMapTest());
            TSingleton<ABTestMgr>.S.LoadRemoteValues(() => { });
        }

        [Fact]
        public void RetentionEventMatchesOnlyItsDayAndItsTenCounts()
        {
            // The event for day 3 and count 20 is sent only on day 3 for counts 20 to 29.
            CustomEventHelper.BuyPlayerEventData data = new CustomEventHelper.BuyPlayerEventData(3, 20);
            Assert.Equal("HQU3_20", data.eventName);
            Assert.False(data.IsThisEventShouldBeSent(3, 19));
            Assert.True(data.IsThisEventShouldBeSent(3, 20));
            Assert.True(data.IsThisEventShouldBeSent(3, 29));
            Assert.False(data.IsThisEventShouldBeSent(3, 30));
            Assert.False(data.IsThisEventShouldBeSent(2, 25));
            Assert.False(data.IsThisEventShouldBeSent(4, 25));
        }
    }
}
