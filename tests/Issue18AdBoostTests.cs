/*
 * Runs the host with an hour of ad boost already saved, opens the boost panel, watches an ad and
 * waits ten seconds. It parses the three countdown texts into seconds to check the starting time,
 * the time the ad adds and the countdown, then compares the saved boost time with the last value
 * shown.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    public class Issue18AdBoostTests
    {
        [Fact]
        public void TheBoostButtonShowsTheTimeLeftAndTheAdAddsFourHoursThatCountDown()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 14, "10");
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                save["playerInfoData"]["adBoostTime"] = 3600;
                File.WriteAllText(host.savePath, save.ToString());
                host.Run("wait 3", "click TopPanel/m_BoostBtn", "wait 1", "show ADIncreaseIncomePanel", "click ADIncreaseIncomePanel/m_AdWatchBtn", "wait 1",
                    "show ADIncreaseIncomePanel", "wait 10", "show ADIncreaseIncomePanel");
                int[] left = host.Texts("ADIncreaseIncomePanel/m_CountDownText").Select(time => (int)TimeSpan.Parse(time).TotalSeconds).ToArray();
                Assert.Equal("Income Boost", host.Shown("ADIncreaseIncomePanel/m_TitleText"));
                Assert.InRange(left[0], 3590, 3600);
                // 14400 seconds is four hours; up to two seconds may pass between dumps, and the
                // ten waited seconds take off between 9 and 11.
                Assert.InRange(left[1] - left[0], 14400 - 2, 14400);
                Assert.InRange(left[1] - left[2], 9, 11);
                Assert.InRange((int)JObject.Parse(File.ReadAllText(host.savePath))["playerInfoData"]["adBoostTime"], left[2] - 2, left[2]);
                Assert.Contains("AdDisplayer: ADIncreaseIncomeBonus ends, shown: True, rewarded: True", host.log);
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }
    }
}
