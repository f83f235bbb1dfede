/*
 * Tests elevator upgrades two ways. The first test writes a save and drives the game through
 * HostRun with a script of waits, clicks and shows. It then checks the texts the host printed and
 * the save it wrote against sums taken from the elevator config table. The other two tests build
 * an ElevatorDataAdapter over the loaded save's current area and check its cost and its highest
 * affordable level. Every expected price comes from Costs, so the tests follow the table's numbers
 * rather than fixed constants.
 */
using System.IO;
using System.Linq;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue09ElevatorUpgradeTests
    {
        /// <summary>
        /// Adds the level-up cost of every level from from through to, both ends included. For
        /// example, Costs(20, 22) adds the costs of levels 20, 21 and 22. When to is from minus
        /// one, the range is empty and the sum is 0. A smaller to gives Range a negative count, and
        /// Range throws.
        /// </summary>
        private static double Costs(int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Sum(level => TDElevatorConfigTable.GetData(level).GetLevelUpCost());
        }

        [Fact]
        public void StepsPayTheShownCostsRaiseTheElevatorAndAHugeLevelPaysDiamonds()
        {
            TowerSave.LoadTables();
            using (var host = new HostRun())
            {
                // The coins cover levels 20 through 30 plus 500 spare. A single step pays level 20
                // and the x10 step pays 21 through 30, so exactly 500 should remain in the save
                // afterwards.
                UpgradeSave.Write(host.dataDir, 1, (Costs(20, 30) + 500).ToString(), 50, area =>
                {
                    area["blockItemDataList"][0]["level"] = 10;
                    area["elevatorData"]["level"] = 20;
                });
                // Each show prints the current texts into the host output, in order. The later
                // Texts calls read them back by position: the panel at level 20, then after the
                // x10 switch at level 21, then after the second upgrade.
                host.Run("wait 2", "click m_ElevatorBase/m_UpgradeBtn", "show PopElevatorUpgradePanel", "click PopElevatorUpgradePanel/m_Body/m_UpgradeBtn",
                    "click m_X10Toggle", "show PopElevatorUpgradePanel", "click PopElevatorUpgradePanel/m_Body/m_UpgradeBtn",
                    "show PopElevatorUpgradePanel/m_TitleText", "show m_ElevatorBase");

                // Texts returns every printed value of the label in print order. Index 0 is the
                // single-step price at level 20, and index 1 is the x10 price starting at level
                // 21.
                string[] costs = host.Texts("m_UpgradeBtn/m_CostText");
                Assert.Equal(StringHelper.MinifyFormat(Costs(20, 20)), costs[0]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(21, 30)), costs[1]);
                Assert.Equal(new[] { "Elevator Level 20", "Elevator Level 21", "Elevator Level 31" }, host.Texts("PopElevatorUpgradePanel/m_TitleText"));
                Assert.Equal("31", host.Shown("m_ElevatorBase/m_UpgradeBtn/m_BaseLevelText"));

                // Index 1 of each content label is the x10 view. It shows level 21's stats and the
                // gain up to level 31; the first content row is the max load divided by 6.
                TDElevatorConfig now = TDElevatorConfigTable.GetData(21);
                TDElevatorConfig next = TDElevatorConfigTable.GetData(31);
                Assert.Equal(StringHelper.MinifyFormat(now.GetMaxLoad()), host.Texts("m_ContentValueText")[1]);
                Assert.Equal("+" + StringHelper.MinifyFormat(next.GetMaxLoad() - now.GetMaxLoad()), host.Texts("m_ContentDeltaText")[1]);
                Assert.Equal(StringHelper.MinifyFormat(now.GetMaxLoad() / 6d), host.Texts("m_Content1ValueText")[1]);
                Assert.Equal("+" + StringHelper.MinifyFormat((next.GetMaxLoad() - now.GetMaxLoad()) / 6d), host.Texts("m_Content1DeltaText")[1]);
                Assert.Equal(now.GetLoadTime().ToString(), host.Texts("m_Content2ValueText")[1]);
                Assert.Equal(now.GetMoveSpeed().ToString("F"), host.Texts("m_Content3ValueText")[1]);
                Assert.Equal("+" + (next.GetMoveSpeed() - now.GetMoveSpeed()).ToString("F"), host.Texts("m_Content3DeltaText")[1]);

                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                // The 500 spare coins are all that remain. The diamonds must have grown by the big
                // reward the panel showed, once its leading plus sign is stripped.
                Assert.Equal(500, double.Parse((string)save["playerInfoData"]["coinNumStrList"][0]));
                Assert.Equal(50 + int.Parse(host.Shown("m_Body/m_BigRewardText").TrimStart('+')), (int)save["playerInfoData"]["diamondCount"]);
                Assert.Equal(31, (int)UpgradeSave.Area(save)["elevatorData"]["level"]);
            }
        }

        [Fact]
        public void CostSumsTheLevelsFromTheCurrentOneThroughTheTarget()
        {
            TowerSave.Load(1);
            WorldData.ElevatorItemData elevator = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData();
            elevator.level = 20;
            var adapter = new ElevatorDataAdapter(elevator);
            // The cost runs from the current level 20 through the target, so a target of 22 costs
            // Costs(20, 22). A target below the current level costs 0.
            Assert.Equal(Costs(20, 22), adapter.GetUpgradeCost(22));
            Assert.Equal(0, adapter.GetUpgradeCost(19));
        }

        [Fact]
        public void HighestAffordableLevelIsTheOneTheCoinsPayForAndTheLastLevelWhenAllAreAffordable()
        {
            TowerSave.LoadTables();
            // The coins are exactly Costs(20, 23), so levels 20 through 23 are payable. The
            // adapter therefore reports 24, one past the last level paid.
            TowerSave.Load(1, Costs(20, 23).ToString());
            WorldData.ElevatorItemData elevator = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData();
            elevator.level = 20;
            Assert.Equal(24, new ElevatorDataAdapter(elevator).GetCanUpgradeMaxLevel());

            // One coin short leaves level 23 unpaid, so the answer drops to 23. An enormous
            // balance makes the answer clamp to the table's max level.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-1);
            Assert.Equal(23, new ElevatorDataAdapter(elevator).GetCanUpgradeMaxLevel());

            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(1e300);
            Assert.Equal(TDElevatorConfigTable.GetMaxLevel(), new ElevatorDataAdapter(elevator).GetCanUpgradeMaxLevel());
        }
    }
}
