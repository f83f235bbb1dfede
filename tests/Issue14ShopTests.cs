using System;
using System.IO;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue14ShopTests
    {
        [Fact]
        public void ShopBuysBoostAndGoldForDiamondsAndSendsTooPoorToTheDialog()
        {
            using (var host = new HostRun())
            {
                File.WriteAllText(Path.Combine(host.dataDir, "PlayerPrefs.json"),
                    "{\"ints\": {" + string.Join(",", Enumerable.Range(1, 12).Select(i => "\"GuideFinish_" + i + "\": 1")) + "}}");
                host.Run("wait 3", "click block1/m_UnlockCoinBtn", "wait 1", "click TopPanel/m_ShopBtn", "wait 1", "show ShopPanel",
                    "click ShopGroupItem3/m_ItemRoot/ShopItem1/m_BuyBtn", "wait 1", "show ConfirmOneBtnPanel",
                    "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show ShopPanel/m_DiamondNumText",
                    "click ShopGroupItem4/m_ItemRoot/ShopItem1/m_BuyBtn", "wait 1", "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1",
                    "show ShopPanel/m_CoinNumText", "click ShopGroupItem3/m_ItemRoot/ShopItem3/m_BuyBtn", "wait 1",
                    "show ConfirmOneBtnPanel", "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show ShopPanel/m_DiamondNumText");
                string shown = host.output;
                Assert.Contains("ShopGroupItem1/m_PackageRoot/ShopPackageItem1/m_TitleText: Special Offer\n", shown);
                Assert.Contains("ShopGroupItem2/m_ItemRoot/ShopItem1/m_BuyBtn/m_CostText: $0.99\n", shown);
                Assert.Contains("ShopGroupItem3/m_ItemRoot/ShopItem1/m_BuyBtn/m_CostText: 20\n", shown);
                Assert.Contains("ShopGroupItem4/m_TitleText: Instant Gold\n", shown);
                Assert.Contains("ShopPanel/m_CoinNumText: 0\n", shown);
                Assert.Contains("ShopPanel/m_DiamondNumText: 50\n", shown);
                Assert.Contains("ConfirmOneBtnPanel/m_TitleText: Buy Item\n", shown);
                Assert.Contains("ShopPanel/m_DiamondNumText: 30\n", shown);
                // Item_2001: 30 min of block 1's 0.625/s.
                Assert.Contains("ShopPanel/m_CoinNumText: 1.13K\n", shown);
                Assert.Contains("ConfirmOneBtnPanel/m_TitleText: Not Enough Diamonds\n", shown);
                Assert.Equal("20", host.Shown("ShopPanel/m_DiamondNumText"));
                Assert.Contains("DoScrollVertical: m_ScrollRect to 0.75", host.log);
                Assert.Contains("\"id\": \"Item_1002\"", File.ReadAllText(host.savePath));
                Assert.DoesNotContain("Exception", host.log);
            }
        }

        [Fact]
        public void ItemValueGivesRateAndMinutesAndTheTypeNamesTheAsset()
        {
            ShopRules.LoadTables();
            TDPropItemConfig boost = TDPropItemConfigTable.GetData("Item_1003");
            Assert.Equal(PropItmeEnum.BoostItem, boost.GetItemEnum);
            Assert.Equal(3, boost.Rate);
            Assert.Equal(3600, boost.Time);
            Assert.Equal("Item_Rate3", boost.GetAssetName());
            TDPropItemConfig gold = TDPropItemConfigTable.GetData("Item_2002");
            Assert.Equal(7200, gold.Time);
            Assert.Equal("Item_2002", gold.GetAssetName());
            Assert.Equal(550, TDPropItemConfigTable.GetData("Item_3002").Rate);
        }

        [Fact]
        public void BoostPurchaseStoresOneAndGoldPurchasePaysTimeTimesIncome()
        {
            ShopRules.LoadTables();
            ShopRules.StartNewGame();
            GameDataMgr data = TSingleton<GameDataMgr>.S;
            data.GetWorldData().GetBlockItemData(1).isUnlocked = true;
            double speed = data.GetWorldData().GetTotalCoinIncreaseSpeed();
            double coins = data.GetPlayerInfoData().GetCoinNum();
            Assert.True(speed > 0);

            TDPropItemConfigTable.GetData("Item_1004").OnPurchaseSuccess();
            TDPropItemConfigTable.GetData("Item_1004").OnPurchaseSuccess();
            TDPropItemConfigTable.GetData("Item_2001").OnPurchaseSuccess();

            Assert.Equal(2, data.GetInventoryData().GetInventoryItem("Item_1004").count);
            Assert.Equal(coins + 1800 * speed, data.GetPlayerInfoData().GetCoinNum(), 6);
        }
    }

    /// <summary>
    /// In-process set-up of the shop's tables and of a new game's data.
    /// </summary>
    internal static class ShopRules
    {
        public static void LoadTables()
        {
            TDPropItemConfigTable.Parse(Table("PropItemConfig"));
            TDPackageItemConfigTable.Parse(Table("PackageItemConfig"));
            TDPurchaseTable.Parse(Table("Purchase"));
            TDKitchenConfigTable.Parse(Table("KitchenConfig"));
            TDBarrierConfigTable.Parse(Table("BarrierConfig"));
            TDMonsterWeightConfigTable.Parse(Table("MonsterWeightConfig"));
        }

        public static void StartNewGame()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            TSingleton<GameDataMgr>.S.Init();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
        }

        private static byte[] Table(string name)
        {
            return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/" + name + ".txt"));
        }
    }
}
