/*
 * Tests upgrading floors and the elevator. Costs sums the table's per-level costs over an
 * inclusive range, and every expected value is built from it. The end-to-end tests click through
 * the upgrade panel with the x1, x10 and max steps, including the last level, where a step takes
 * nothing. The unit tests check BlockDataAdapter's summed cost, its highest affordable level and
 * the levels of its big boosts.
 */
using System.IO;
using System.Linq;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue08BlockUpgradeTests
    {
        /// <summary>
        /// Both ends are included: Costs(1, 2, 11) adds levels 2 through 11, ten costs; with to =
        /// from - 1 the range is empty and the sum is 0.
        /// </summary>
        private static double Costs(int block, int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Sum(level => TDKitchenConfigTable.GetCost(block, level));
        }

        [Fact]
        public void StepsPayTheShownCostsRaiseTheFloorAndAHugeLevelPaysDiamonds()
        {
            TowerSave.LoadTables();
            using (var host = new HostRun())
            {
                // Two floors, 3000 coins, 50 diamonds; the area is left as written.
                UpgradeSave.Write(host.dataDir, 2, "3000", 50, area => { });
                // Floor 1 goes from 1 to 2 with one x1 click, two x10 clicks reach 22, one more
                // reaches 32, and the last click falls short and shows the toast.
                host.Run("wait 2", "click block1/m_UpgradeBtn", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "click m_X10Toggle", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "wait 1.5", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn", "show ToastPanel", "show TopPanel", "show block1",
                    "click m_XMaxToggle", "click block2/m_UpgradeBtn", "show PopBlockUpgradePanel/m_Body/m_UpgradeBtn");

                string[] titles = host.Texts("PopBlockUpgradePanel/m_TitleText");
                string[] costs = host.Texts("m_UpgradeBtn/m_CostText");
                Assert.Equal(new[] { "Kitchen 1 Level 1", "Kitchen 1 Level 2", "Kitchen 1 Level 22", "Kitchen 1 Level 32" }, titles);
                // A click at level L pays that level's cost, so the panel at level 1 asks Costs(1,
                // 1, 1) and at level 2 with x10 asks for levels 2 to 11.
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 1, 1)), costs[0]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 2, 11)), costs[1]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 22, 31)), costs[2]);
                // The second panel shows the x10 step from level 2 to 12, so the food gain is the
                // value at 12 minus the value at 2.
                Assert.Equal("+" + StringHelper.MinifyFormat(TDKitchenConfigTable.GetFoodValue(1, 12) - TDKitchenConfigTable.GetFoodValue(1, 2)),
                    host.Texts("PopBlockUpgradePanel/m_ContentDeltaText")[1]);
                Assert.Equal("Big boost at level 50", host.Shown("PopBlockUpgradePanel/m_BigUpgradeText"));
                Assert.Equal("Not enough coins", host.Shown("ToastPanel/m_ToastText"));
                Assert.Equal("32", host.Shown("block1/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));

                // Levels 1 to 31 were paid to reach 32; the failed click took nothing.
                double left = 3000 - Costs(1, 1, 31);
                Assert.Equal(StringHelper.MinifyFormat(left), host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                // The max step chosen on floor 1 is worked out again when the window opens on floor 2.
                Assert.Equal("x" + Enumerable.Range(1, 10).Count(level => Costs(2, 1, level) <= left), host.Shown("m_UpgradeBtn/m_UpText"));
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                Assert.Equal(left, double.Parse((string)save["playerInfoData"]["coinNumStrList"][0]));
                // Crossing a big level pays diamonds, so the shown +N reward is expected on top of
                // the 50 written.
                Assert.Equal(50 + int.Parse(host.Shown("m_Body/m_BigRewardText").TrimStart('+')), (int)save["playerInfoData"]["diamondCount"]);
                Assert.Equal(32, (int)UpgradeSave.Area(save)["blockItemDataList"][0]["level"]);
            }
        }

        [Fact]
        public void AStepStopsAtTheLastLevelAndTheLastLevelTakesNothing()
        {
            TowerSave.LoadTables();
            using (var host = new HostRun())
            {
                // Floor 1 starts 5 below its last level, 150, and the elevator 5 below 300, with
                // coins enough for anything.
                UpgradeSave.Write(host.dataDir, 1, "1e30", 50, area =>
                {
                    area["blockItemDataList"][0]["level"] = 145;
                    area["elevatorData"]["level"] = 295;
                });
                host.Run("wait 2", "click block1/m_UpgradeBtn", "click m_X10Toggle", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "show TopPanel/m_MoneyObj", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn", "show TopPanel/m_MoneyObj", "show PopBlockUpgradePanel",
                    "click MaskPanel", "wait 1", "click m_ElevatorBase/m_UpgradeBtn", "click m_X10Toggle", "show PopElevatorUpgradePanel",
                    "click PopElevatorUpgradePanel/m_Body/m_UpgradeBtn", "click PopElevatorUpgradePanel/m_Body/m_UpgradeBtn", "show PopElevatorUpgradePanel");

                double elevatorCosts = Enumerable.Range(295, 5).Sum(level => TDElevatorConfigTable.GetData(level).GetLevelUpCost());
                // Each x10 step stops after five levels at the cap, and the click at the cap shows
                // and takes 0.
                Assert.Equal(new[] { StringHelper.MinifyFormat(Costs(1, 145, 149)), "0", StringHelper.MinifyFormat(elevatorCosts), "0" },
                    host.Texts("m_UpgradeBtn/m_CostText"));
                Assert.Equal(new[] { "Kitchen 1 Level 145", "Kitchen 1 Level 150" }, host.Texts("PopBlockUpgradePanel/m_TitleText"));
                Assert.Equal(new[] { "Elevator Level 295", "Elevator Level 300" }, host.Texts("PopElevatorUpgradePanel/m_TitleText"));
                string[] coins = host.Texts("TopPanel/m_MoneyObj/m_MoneyText");
                Assert.Equal(coins[0], coins[1]);
                Assert.DoesNotContain(host.Texts("m_ContentDeltaText"), delta => delta.Contains("-"));
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                Assert.Equal(70, (int)save["playerInfoData"]["diamondCount"]);
                Assert.Equal(150, (int)UpgradeSave.Area(save)["blockItemDataList"][0]["level"]);
            }
        }

        [Fact]
        public void CostSumsTheLevelsFromTheCurrentOneThroughTheTarget()
        {
            TowerSave.Load(1);
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            block1.level = 20;
            var adapter = new BlockDataAdapter(block1);
            // At level 20 the target 22 sums levels 20, 21 and 22, the target 20 is that level
            // alone, and a target below the current level costs 0.
            Assert.Equal(Costs(1, 20, 22), adapter.GetUpgradeCost(22));
            Assert.Equal(Costs(1, 20, 20), adapter.GetUpgradeCost(20));
            Assert.Equal(0, adapter.GetUpgradeCost(19));
        }

        [Fact]
        public void HighestAffordableLevelIsTheFirstWhoseCostExceedsTheCoinsAndStopsAtTheLastLevel()
        {
            TowerSave.LoadTables();
            TowerSave.Load(1, Costs(1, 20, 24).ToString());
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            block1.level = 20;
            // Paying through level 24 leaves 0 and level 25's cost exceeds it, so the answer is
            // 25; with one coin less, level 24's cost already exceeds the rest, so the answer is
            // 24.
            Assert.Equal(25, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());

            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-1);
            Assert.Equal(24, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());

            // Coins for every level stop the step at the table's last level of the floor.
            TowerSave.Load(1, "1E+30");
            block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            // blockID is a string in the table; the cap is the highest level among floor 1's rows.
            int lastLevel = TDKitchenConfigTable.dataList.Where(row => row.blockID == "1").Max(row => row.level);
            Assert.Equal(lastLevel, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());
        }

        [Fact]
        public void NextHugeLevelIsAboveTheCurrentOneAndLastIsAtOrBelowIt()
        {
            TowerSave.Load(1);
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            // The adapter is built before the level changes and its answers follow each change, so
            // it reads the block's current level on every call.
            var adapter = new BlockDataAdapter(block1);
            block1.level = 20;
            Assert.Equal(25, adapter.GetNextBigUpLevel());
            Assert.Equal(1, adapter.GetLastBigUpLevel());
            block1.level = 25;
            Assert.Equal(50, adapter.GetNextBigUpLevel());
            Assert.Equal(25, adapter.GetLastBigUpLevel());
            block1.level = Define.BLOCK_UPGRADE_LEVEL_MAX;
            // At the level cap there is no higher big level, so the next one stays at the cap.
            Assert.Equal(Define.BLOCK_UPGRADE_LEVEL_MAX, adapter.GetNextBigUpLevel());
        }
    }
}
