/*
 * Tests floor barriers. Two host runs unlock a barrier on a five-floor save and shorten its wait
 * with an ad, with offline time or with diamonds. They check the printed timers, labels and log
 * errors, and the saved diamonds. A third test checks in process how SubWaitTime clamps and when
 * it reports the wait done. Seconds turns each printed wait into whole seconds so waits from
 * different shows can be subtracted.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue11BarrierTests
    {
        /// <summary>
        /// The one error line these runs accept. StartupTests.Errors must return exactly this list,
        /// so any other error fails the test.
        /// </summary>
        private static readonly string[] OnlyKnownError = { "[Error] UIMgr: panel is not registered: PropertyShowPanel" };

        private static int Seconds(string time)
        {
            // Reads an h:mm:ss text, so "00:01:58" gives 118; any fraction of a second is cut off
            // by the cast.
            return (int)TimeSpan.Parse(time).TotalSeconds;
        }

        [Fact]
        public void UnlockThenAdAndOfflineTimeCutTheWaitAndPassingShowsTheNextFloor()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 5, "100000");
                // The first barrier show comes after the unlock, and the second after the ad
                // button. So waits[0] minus waits[1] is the ad's minute plus about the one-second
                // wait between them.
                host.Run("wait 3", "click BarrierItem/m_UnlockBtn", "wait 2", "show BarrierItem", "click BarrierItem/m_WaitADBtn", "wait 1", "show BarrierItem", "show TopPanel");
                Assert.Equal("22.2K", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                Assert.Equal("- 1min", host.Shown("m_WaitADBtn/m_WaitADBtnText"));
                int[] waits = host.Texts("m_WaitObj/m_WaitTimeText").Select(Seconds).ToArray();
                Assert.InRange(waits[0], 117, 119);
                Assert.InRange(waits[0] - waits[1], 60, 62);
                Assert.Equal(OnlyKnownError, StartupTests.Errors(host.log));

                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                JToken time = save["playerInfoData"]["lastPlayTime"];
                // Moving lastPlayTime 30 seconds back makes the next launch count 30 seconds of
                // offline time against the barrier's wait.
                save["playerInfoData"]["lastPlayTime"] = (long.Parse((string)time) - 30).ToString();
                File.WriteAllText(host.savePath, save.ToString());

                host.Run("wait 1", "show BarrierItem", "wait 30", "show BarrierItem", "click BarrierItem/m_PassBtn", "wait 1", "show m_ItemRoot");
                int waitAfterRestart = Seconds(host.Texts("m_WaitObj/m_WaitTimeText").First());
                // After the restart, the wait must be at least 1 second and at most the earlier
                // remaining wait less the 30 offline seconds.
                Assert.InRange(waitAfterRestart, 1, waits[1] - 30);
                Assert.Single(host.Texts("m_PassObj/m_PassBtn/m_PassBtnText"), "Pass");
                Assert.Equal("77.8K", host.Shown("block6/m_UnlockBlockObj/m_UnlockCoinBtn/m_UnlockCostCoinText"));
                Assert.Equal(OnlyKnownError, StartupTests.Errors(host.log));
            }
        }

        [Fact]
        public void DiamondsPayTheShownPriceAndSkipTheWait()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 5, "100000");
                host.Run("wait 3", "click BarrierItem/m_UnlockBtn", "wait 1", "show BarrierItem", "click BarrierItem/m_WaitDiamondBtn", "wait 1", "show BarrierItem");
                Assert.Equal("1", host.Texts("m_WaitDiamondBtn/m_WaitDiamondBtnText").Single());
                Assert.Equal("Pass", host.Shown("m_PassObj/m_PassBtn/m_PassBtnText"));
                // The save ends at 49 diamonds after the 1-diamond price is paid.
                Assert.Equal(49, (int)JObject.Parse(File.ReadAllText(host.savePath))["playerInfoData"]["diamondCount"]);
            }
        }

        [Fact]
        public void SubWaitTimeAddsANegativeDeltaNeverGoesBelowZeroAndIsDoneAtZero()
        {
            TowerSave.Load(5);
            var barrier = new WorldData.BarrierItemData(1, 1, 1, 100, 5);
            // A delta of -20 lengthens the wait to 120 and returns false. Subtracting exactly 120
            // then reaches 0, returns true and marks the wait done.
            Assert.False(barrier.SubWaitTime(-20));
            Assert.Equal(120, barrier.waitTime);
            Assert.True(barrier.SubWaitTime(120));
            Assert.Equal(0, barrier.waitTime);
            Assert.True(barrier.isWaitDone);

            var other = new WorldData.BarrierItemData(1, 1, 2, 10, 10);
            // Subtracting 9 leaves time on the wait, so the call returns false. Subtracting 50
            // then overshoots, and the wait clamps to 0 instead of going negative.
            Assert.False(other.SubWaitTime(9));
            Assert.True(other.SubWaitTime(50));
            Assert.Equal(0, other.waitTime);
        }
    }
}
