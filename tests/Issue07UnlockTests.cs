/*
 * Tests unlocking floors with coins or diamonds. The end-to-end test writes a five-floor save with
 * 100000 coins and 5 diamonds and unlocks block 6 for coins. It then fails to unlock block 7 by
 * coins and by diamonds, follows the dialog to the shop, adds diamonds with the D key and unlocks
 * block 7 for diamonds. Finally it checks the saved balances and flags. The unit tests check the
 * diamond price and its bounds, that a balance equal to a price is enough, and that an
 * unaffordable upgrade shows the disabled sprite.
 */
using System;
using System.IO;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class Issue07UnlockTests
    {
        [Fact]
        public void FloorsUnlockForCoinsAndDiamondsAndTooLittleShowsTheToastOrTheShopDialog()
        {
            // The tables are loaded in the test process too, so GetCost below reads the same costs
            // the host uses.
            TowerSave.LoadTables();
            using (var host = new HostRun())
            {
                UpgradeSave.Write(host.dataDir, 5, "100000", 5, area =>
                {
                    JToken barrier = area["barrierItemDataList"][0];
                    barrier["isUnlocked"] = barrier["isWaitDone"] = barrier["isPassed"] = true;
                });
                host.Run("wait 2", "show block6", "click block6/m_UnlockCoinBtn", "show TipPanel", "show TopPanel", "show block6",
                    "click MaskPanel", "show TipPanel", "click block7/m_UnlockCoinBtn", "show ToastPanel",
                    "click block7/m_UnlockDiamondBtn", "show ConfirmOneBtnPanel", "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1",
                    "show ShopPanel/m_DiamondNumText", "key D", "wait 0.1", "show block7", "click block7/m_UnlockDiamondBtn", "show TipPanel");

                double cost = TDKitchenConfigTable.GetCost(6, 1);
                // The trailing newline keeps a longer number that starts with the same digits from
                // matching.
                Assert.Contains("block6/m_UnlockBlockObj/m_UnlockCoinBtn/m_UnlockCostCoinText: " + StringHelper.MinifyFormat(cost) + "\n", host.output);
                Assert.Equal(StringHelper.MinifyFormat(100000 - cost), host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                Assert.Equal("1", host.Shown("block6/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));
                // One tip per unlock: Hamburger for block 6, Hot Dog for block 7.
                Assert.Equal(new[] { "Hamburger", "Hot Dog" }, host.Texts("TipPanel/m_DescribeText"));
                Assert.Contains("show TipPanel: nothing matches", host.log);
                Assert.Equal("Not enough coins", host.Shown("ToastPanel/m_ToastText"));
                Assert.Equal("Not Enough Diamonds", host.Shown("ConfirmOneBtnPanel/m_TitleText"));
                Assert.Equal("5", host.Shown("ShopPanel/m_DiamondNumText"));
                int price = int.Parse(host.Shown("block7/m_UnlockBlockObj/m_UnlockDiamondBtn/m_UnlockCostDiamondText"));

                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                // Starting from 5, a final count of 105 - price means the D key added 100 diamonds
                // before block 7 was bought.
                Assert.Equal(105 - price, (int)save["playerInfoData"]["diamondCount"]);
                Assert.Equal(100000 - cost, double.Parse((string)save["playerInfoData"]["coinNumStrList"][0]));
                JToken blocks = UpgradeSave.Area(save)["blockItemDataList"];
                // Indexes are zero-based: blocks 6 and 7 are unlocked, block 8 is still locked.
                Assert.True((bool)blocks[5]["isUnlocked"] && (bool)blocks[6]["isUnlocked"]);
                Assert.False((bool)blocks[7]["isUnlocked"]);
            }
        }

        [Fact]
        public void DiamondPriceIsCoinCostOverIncomePerSecondOver120HeldBetween10And8000()
        {
            TowerSave.Load(1);
            WorldData world = TSingleton<GameDataMgr>.S.GetWorldData();
            double speed = world.GetTotalCoinIncreaseSpeed();
            Assert.True(speed > 0);
            // The price is the level-1 coin cost divided by income per second and by 120,
            // truncated to int and held between 10 and 8000. Block 2 falls under 10 and gets 10,
            // block 9 goes over 8000 and gets 8000, and block 5 keeps its own value.
            Assert.True(TDKitchenConfigTable.GetCost(2, 1) / speed / 120 < 10);
            Assert.True(TDKitchenConfigTable.GetCost(9, 1) / speed / 120 > 8000);
            int middle = (int)(TDKitchenConfigTable.GetCost(5, 1) / speed / 120);
            Assert.InRange(middle, 11, 7999);

            Assert.Equal(10, world.GetBlockItemData(2).GetUnlockDiamondCost());
            Assert.Equal(middle, world.GetBlockItemData(5).GetUnlockDiamondCost());
            Assert.Equal(8000, world.GetBlockItemData(9).GetUnlockDiamondCost());

            // Without income the rate counts as 1 per second.
            TowerSave.Load(0);
            Assert.Equal((int)(TDKitchenConfigTable.GetCost(5, 1) / 120), TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(5).GetUnlockDiamondCost());
        }

        [Fact]
        public void AFloorIsAffordableOnceTheBalanceReachesItsPrice()
        {
            TowerSave.LoadTables();
            // Coins are exactly block 2's level-1 cost and diamonds exactly its price of 10, so
            // both unlocks are allowed at equality and refused one unit short.
            TowerSave.Load(1, TDKitchenConfigTable.GetCost(2, 1).ToString(), 10);
            WorldData.BlockItemData block2 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(2);
            PlayerInfoData player = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            Assert.Equal(10, block2.GetUnlockDiamondCost());
            Assert.True(block2.IsUnlockByCoinEnable());
            Assert.True(block2.IsUnlockByDiamondEnable());

            player.AddCoinNum(-1);
            player.AddDiamondNum(-1);
            Assert.False(block2.IsUnlockByCoinEnable());
            Assert.False(block2.IsUnlockByDiamondEnable());
        }

        [Fact]
        public void AnUnlockedFloorThatCannotPayItsNextLevelShowsTheUpgradeButtonDisabled()
        {
            try
            {
                TowerSave.Load(1, "0");
                TSingleton<UILoader>.S.Init();
                TSingleton<FellowSpawnerMgr>.S.Init();
                TDBlockInfoConfigTable.Parse(TowerSave.Table("BlockInfoConfig"));
                var world = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WorldCountry1"));
                TSingleton<WorldController>.S.Init(world.GetComponent<WorldView>(), 30);
                Button upgrade = world.GetComponentInChildren<BlockItemView>().UpgradeBtn;
                // With no sprite, ?. gives null and the assertion fails instead of throwing.
                Assert.Equal("main_level_btn_unable", upgrade.GetComponent<Image>().sprite?.name);
            }
            finally
            {
                // Release and Reset run even on failure so the world built here does not reach
                // later tests.
                TSingleton<WorldController>.S.Release();
                EngineLoop.Reset();
            }
        }
    }

    /// <summary>
    /// Saves for the unlock and upgrade tests: TowerSave's save with the first area changed, written for the host.
    /// </summary>
    internal static class UpgradeSave
    {
        /// <summary>
        /// Writes TowerSave's save, then reads GameData.json back, lets the caller change the first
        /// area in place and writes the whole document again.
        /// </summary>
        public static void Write(string dataDir, int floors, string coins, int diamonds, Action<JToken> changeArea)
        {
            TowerSave.Write(dataDir, floors, coins, diamonds);
            string path = Path.Combine(dataDir, "GameData.json");
            JObject save = JObject.Parse(File.ReadAllText(path));
            changeArea(Area(save));
            File.WriteAllText(path, save.ToString());
        }

        /// <summary>
        /// Returns the live token, so changes made to it are saved when the JObject is written.
        /// </summary>
        public static JToken Area(JObject save)
        {
            return save["worldData"]["countryItemDataList"][0]["areaItemDataList"][0];
        }
    }
}
