/*
 * Tests ground delivery upgrades. One host run checks the printed costs, titles, efficiency gain
 * and levels, and the number of carrier images shown after each level. It also checks the money a
 * carrier holds and the level stored in the save. A second test exercises GroundDataAdapter in
 * process: its cost sums, its affordability check, a real upgrade that pays coins and moves the
 * level, and the highest affordable level. Costs derives every expected price from the transport
 * table. CarrierCounts turns the host's raw output into one carrier count per shown level.
 */
using System.IO;
using System.Linq;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue10GroundUpgradeTests
    {
        private static double Costs(int from, int to)
        {
            // Inclusive sum of per-level costs. Costs(9, 9) is level 9's cost alone, and Costs(10,
            // 19) is the ten-level step that starts at level 10.
            return Enumerable.Range(from, to - from + 1).Sum(level => TDTransportConfigTable.GetData(level).GetLevelUpCost());
        }

        [Fact]
        public void StepsPayTheShownCostsAndTheCarriersGrowToTheLevelsCrew()
        {
            TowerSave.LoadTables();
            using (var host = new HostRun())
            {
                // The coins pay levels 9 through 19 plus 500, so after one single step and one x10
                // step the top panel should read exactly 500. The elevator stash is set large so a
                // carrier can fill to level 20's full load before the final check.
                UpgradeSave.Write(host.dataDir, 1, (Costs(9, 19) + 500).ToString(), 50, area =>
                {
                    area["blockItemDataList"][0]["level"] = 10;
                    area["groundData"]["level"] = 9;
                    area["elevatorData"]["foodStashed"] = "100000";
                });
                // Levels and carriers are shown three times: at level 9, after the single step
                // (level 10) and after the x10 step (level 20). The closing 10-second wait gives a
                // carrier time to pick up a load before its money label is shown.
                host.Run("wait 2", "show m_GroundView/m_BtnUpgrade", "show m_GroundView/m_FellowParent", "click m_GroundView/m_BtnUpgrade", "show PopGroundUpgradePanel",
                    "click PopGroundUpgradePanel/m_Body/m_UpgradeBtn", "wait 0.1", "show m_GroundView/m_BtnUpgrade", "show m_GroundView/m_FellowParent", "click m_X10Toggle",
                    "show PopGroundUpgradePanel", "click PopGroundUpgradePanel/m_Body/m_UpgradeBtn", "wait 0.1", "show m_GroundView/m_BtnUpgrade",
                    "show m_GroundView/m_FellowParent", "show TopPanel/m_MoneyObj", "wait 10", "show WorkerOnGround/m_MoneyObj");

                // Index 0 is the single-step price at level 9, and index 1 is the x10 price from
                // level 10.
                string[] costs = host.Texts("m_UpgradeBtn/m_CostText");
                Assert.Equal(StringHelper.MinifyFormat(Costs(9, 9)), costs[0]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(10, 19)), costs[1]);
                Assert.Equal(new[] { "Delivery Level 9", "Delivery Level 10" }, host.Texts("PopGroundUpgradePanel/m_TitleText"));
                // Efficiency is load times crew over 6, so level 10's added carrier counts in the gain.
                Assert.Equal("+" + StringHelper.MinifyFormat((TDTransportConfigTable.GetMaxLoadValue(10) * TDTransportConfigTable.GetCrewCount(10)
                    - TDTransportConfigTable.GetMaxLoadValue(9) * TDTransportConfigTable.GetCrewCount(9)) / 6d), host.Texts("m_Content1DeltaText")[0]);
                Assert.Equal(new[] { "9", "10", "20" }, host.Texts("m_BtnUpgrade/m_TextLevel"));
                // After each shown level, the number of carrier images must equal that level's
                // crew count from the table. The counts come from CarrierCounts in the order the
                // levels were printed.
                Assert.Equal(new[] { 9, 10, 20 }.Select(TDTransportConfigTable.GetCrewCount).ToArray(), CarrierCounts(host));
                Assert.Equal("500", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                // The first carrier, there since level 9, carries level 20's load without a restart.
                Assert.Equal(StringHelper.MinifyFormat(TDTransportConfigTable.GetMaxLoadValue(20)), host.Shown("WorkerOnGround/m_MoneyObj/m_MoneyText"));

                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                Assert.Equal(20, (int)UpgradeSave.Area(save)["groundData"]["level"]);
            }
        }

        /// <summary>
        /// The carriers printed after each shown ground level.
        /// </summary>
        private static int[] CarrierCounts(HostRun host)
        {
            // One entry per printed level line, in output order.
            var counts = new System.Collections.Generic.List<int>();
            foreach (string line in host.output.Split('\n'))
            {
                // A level line starts a new count at 0. Every carrier image line after it adds one
                // to the latest count, so each level's carriers must be printed after that level's
                // line. A carrier line before any level line would index -1 and throw.
                if (line.Contains("m_BtnUpgrade/m_TextLevel: "))
                {
                    counts.Add(0);
                }
                else if (line.EndsWith("m_FellowParent/WorkerOnGround: [image]"))
                {
                    counts[counts.Count - 1]++;
                }
            }
            return counts.ToArray();
        }

        [Fact]
        public void CostSumsTheLevelsFromTheCurrentOneAndIsAffordableUpToTheCoins()
        {
            TowerSave.LoadTables();
            // The coins equal the costs of levels 1 through 5. The cost sums below show that the
            // fresh GroundData from Init starts at level 1.
            TowerSave.Load(1, Costs(1, 5).ToString());
            var ground = new GroundData();
            ground.Init();
            var adapter = new GroundDataAdapter(ground);
            Assert.Equal(Costs(1, 5), adapter.GetUpgradeCost(5));
            Assert.Equal(0, adapter.GetUpgradeCost(0));
            // Level 5 is payable exactly. Level 6 also needs level 6's cost, so it is refused.
            Assert.True(adapter.CheckUpgradeEnable(5));
            Assert.False(adapter.CheckUpgradeEnable(6));

            // DoUpgrade(3) ends at level 4 and leaves Costs(4, 5) coins, so it paid the costs of
            // levels 1 through 3. The new level also appears in the current area's ground data.
            adapter.DoUpgrade(3);
            Assert.Equal(4, adapter.GetLevel());
            Assert.Equal(Costs(4, 5), TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
            Assert.Equal(4, TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().groundData.level);
            // The max step reaches the level that the coins pay for, and the last level when all are affordable.
            Assert.Equal(6, adapter.GetCanUpgradeMaxLevel());
            // With an enormous balance, the highest affordable level clamps to the table's max
            // level.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(1e300);
            Assert.Equal(TDTransportConfigTable.GetMaxLevel(), adapter.GetCanUpgradeMaxLevel());
        }
    }
}
