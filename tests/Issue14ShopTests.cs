/*
 * Tests the shop. A host run uses a save with the guides done. It unlocks floor 1, buys a boost
 * item for diamonds, then buys instant gold, then tries an item it cannot afford. It checks the
 * printed prices, balances, dialog titles, the scroll position and the saved inventory. The
 * in-process test calls OnPurchaseSuccess directly: each boost purchase adds one to the inventory
 * count, and gold pays 1800 seconds of total income.
 */
using System.IO;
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
                TowerSave.WriteGuidesDone(host.dataDir);
                // Diamonds read 50 at first and 30 after the 20-diamond item. They end at 20 after
                // the gold purchase, so the third item cannot be paid and the "Not Enough
                // Diamonds" dialog appears.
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
                // The saved file must list Item_1002 in the inventory after the run.
                Assert.Contains("\"id\": \"Item_1002\"", File.ReadAllText(host.savePath));
                Assert.DoesNotContain("Exception", host.log);
            }
        }

        [Fact]
        public void BoostPurchaseStoresOneAndGoldPurchasePaysTimeTimesIncome()
        {
            TowerSave.Load(1);
            GameDataMgr data = TSingleton<GameDataMgr>.S;
            double speed = data.GetWorldData().GetTotalCoinIncreaseSpeed();
            double coins = data.GetPlayerInfoData().GetCoinNum();
            // Income must be positive, or the gold check below would pass with nothing added.
            Assert.True(speed > 0);

            // Two boost purchases stack to a count of 2. One gold purchase adds 1800 times the
            // income speed, which is compared to 6 decimal places.
            TDPropItemConfigTable.GetData("Item_1004").OnPurchaseSuccess();
            TDPropItemConfigTable.GetData("Item_1004").OnPurchaseSuccess();
            TDPropItemConfigTable.GetData("Item_2001").OnPurchaseSuccess();

            Assert.Equal(2, data.GetInventoryData().GetInventoryItem("Item_1004").count);
            Assert.Equal(coins + 1800 * speed, data.GetPlayerInfoData().GetCoinNum(), 6);
        }
    }
}
