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
        private static double Costs(int block, int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Sum(level => TDKitchenConfigTable.GetCost(block, level));
        }

        [Fact]
        public void StepsPayTheShownCostsRaiseTheFloorAndAHugeLevelPaysDiamonds()
        {
            UpgradeSave.LoadTables();
            using (var host = new HostRun())
            {
                UpgradeSave.Write(host.dataDir, 2, "3000", 50, area => { });
                host.Run("wait 2", "click block1/m_UpgradeBtn", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "click m_X10Toggle", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn",
                    "wait 1.5", "show PopBlockUpgradePanel", "click PopBlockUpgradePanel/m_Body/m_UpgradeBtn", "show ToastPanel", "show TopPanel", "show block1");

                string[] titles = UpgradeSave.Texts(host, "PopBlockUpgradePanel/m_TitleText");
                string[] costs = UpgradeSave.Texts(host, "m_UpgradeBtn/m_CostText");
                Assert.Equal(new[] { "Kitchen 1 Level 1", "Kitchen 1 Level 2", "Kitchen 1 Level 22", "Kitchen 1 Level 32" }, titles);
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 1, 1)), costs[0]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 2, 11)), costs[1]);
                Assert.Equal(StringHelper.MinifyFormat(Costs(1, 22, 31)), costs[2]);
                Assert.Equal("+" + StringHelper.MinifyFormat(TDKitchenConfigTable.GetFoodValue(1, 12) - TDKitchenConfigTable.GetFoodValue(1, 2)),
                    UpgradeSave.Texts(host, "PopBlockUpgradePanel/m_ContentDeltaText")[1]);
                Assert.Equal("Big boost at level 50", host.Shown("PopBlockUpgradePanel/m_BigUpgradeText"));
                Assert.Equal("Not enough coins", host.Shown("ToastPanel/m_ToastText"));
                Assert.Equal("32", host.Shown("block1/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));

                double left = 3000 - Costs(1, 1, 31);
                Assert.Equal(StringHelper.MinifyFormat(left), host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                Assert.Equal(left, double.Parse((string)save["playerInfoData"]["coinNumStrList"][0]));
                Assert.Equal(50 + int.Parse(host.Shown("m_Body/m_BigRewardText").TrimStart('+')), (int)save["playerInfoData"]["diamondCount"]);
                Assert.Equal(32, (int)UpgradeSave.Area(save)["blockItemDataList"][0]["level"]);
            }
        }

        [Fact]
        public void CostSumsTheLevelsFromTheCurrentOneThroughTheTarget()
        {
            UpgradeSave.Load(1, "10", 50);
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            block1.level = 20;
            var adapter = new BlockDataAdapter(block1);
            Assert.Equal(Costs(1, 20, 22), adapter.GetUpgradeCost(22));
            Assert.Equal(Costs(1, 20, 20), adapter.GetUpgradeCost(20));
            Assert.Equal(0, adapter.GetUpgradeCost(19));
        }

        [Fact]
        public void HighestAffordableLevelIsTheFirstWhoseCostExceedsTheCoinsAndStopsAtTheLastLevel()
        {
            UpgradeSave.LoadTables();
            UpgradeSave.Load(1, Costs(1, 20, 24).ToString(), 50);
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            block1.level = 20;
            Assert.Equal(25, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());

            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-1);
            Assert.Equal(24, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());

            // Coins for every level stop the step at the table's last level of the floor.
            UpgradeSave.Load(1, "1E+30", 50);
            block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            int lastLevel = TDKitchenConfigTable.dataList.Where(row => row.blockID == "1").Max(row => row.level);
            Assert.Equal(lastLevel, new BlockDataAdapter(block1).GetCanUpgradeMaxLevel());
        }

        [Fact]
        public void NextHugeLevelIsAboveTheCurrentOneAndLastIsAtOrBelowIt()
        {
            UpgradeSave.Load(1, "10", 50);
            WorldData.BlockItemData block1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);
            var adapter = new BlockDataAdapter(block1);
            block1.level = 20;
            Assert.Equal(25, adapter.GetNextBigUpLevel());
            Assert.Equal(1, adapter.GetLastBigUpLevel());
            block1.level = 25;
            Assert.Equal(50, adapter.GetNextBigUpLevel());
            Assert.Equal(25, adapter.GetLastBigUpLevel());
            block1.level = Define.BLOCK_UPGRADE_LEVEL_MAX;
            Assert.Equal(Define.BLOCK_UPGRADE_LEVEL_MAX, adapter.GetNextBigUpLevel());
        }
    }
}
