/*
 * Checks the shop's purchase path. One test drives the game host through a command script to buy a
 * diamond item and a package while billing reports them unpaid, then reads shown texts, the log
 * and the save file to confirm nothing was granted. The other calls PurchaseMgr directly with
 * payment switched on and checks that the grants reach player, inventory and game data.
 */
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue15PurchaseTests
    {
        [Fact]
        public void UnpaidDiamondAndPackagePurchasesReachBillingAndChangeNothing()
        {
            using (var host = new HostRun())
            {
                TowerSave.WriteGuidesDone(host.dataDir);
                // The commands run in order: open the shop, tap the first diamond item's buy
                // button, open the first package and tap its buy button, then close it; each
                // "show" dumps panel texts that Shown reads later.
                host.Run("wait 3", "click TopPanel/m_ShopBtn", "wait 1", "click ShopGroupItem2/m_ItemRoot/ShopItem1/m_BuyBtn", "wait 1",
                    "click ShopPackageItem1/m_Btn", "wait 1", "show ShopPackagePanel", "click ShopPackagePanel/m_Btn", "wait 1",
                    "click ShopPackagePanel/m_CloseBtn", "wait 1", "show ShopPanel");
                Assert.Equal("$2.99", host.Shown("ShopPackagePanel/m_Btn/m_PriceText"));
                Assert.Contains("[StoreBilling] purchase diamond_100: not paid", host.log);
                Assert.Contains("purchase not paid, nothing granted: Item_3001", host.log);
                Assert.Contains("[StoreBilling] purchase package_1001: not paid", host.log);
                Assert.Contains("purchase not paid, nothing granted: Package_1001", host.log);
                // The diamond count stays at 50 on screen and in the save, and the package list
                // stays empty, so neither unpaid purchase granted anything.
                Assert.Equal("50", host.Shown("ShopPanel/m_DiamondNumText"));
                Assert.Equal("Special Offer", host.Shown("ShopGroupItem1/m_PackageRoot/ShopPackageItem1/m_TitleText"));
                string save = File.ReadAllText(host.savePath);
                Assert.Contains("\"buyPackageIdList\": []", save);
                Assert.Contains("\"diamondCount\": 50", save);
                Assert.DoesNotContain("Exception", host.log);
            }
        }

        [Fact]
        public void PaidPurchasesGrantDiamondsOrThePackageWhoseRowLeaves()
        {
            TowerSave.Load(1);
            TSingleton<PurchaseModule>.S.Init();
            GameDataMgr data = TSingleton<GameDataMgr>.S;
            GameObject row = Object.Instantiate(Resources.Load<GameObject>("ShopPackageItem"));
            row.GetComponent<ShopPackageItem>().Init("Package_1001", "Package_1001", null);
            // Payment is on only inside the try, and finally turns it off again so later tests in
            // the same process see unpaid billing.
            StoreBilling.SetPayForTest(true);
            try
            {
                PurchaseMgr.S.DoPurchase(TDPurchaseTable.GetData("Item_3001"));
                Assert.Equal(150, data.GetPlayerInfoData().GetDiamondNum());

                PurchaseMgr.S.DoPurchase(TDPurchaseTable.GetData("Package_1001"));
            }
            finally
            {
                StoreBilling.SetPayForTest(false);
            }
            // The diamond item brought the count to 150, so 700 means the package adds 550
            // diamonds along with the Item_1003, the offline doubler and its id in the bought
            // list.
            Assert.Equal(700, data.GetPlayerInfoData().GetDiamondNum());
            Assert.Equal(1, data.GetInventoryData().GetInventoryItem("Item_1003").count);
            Assert.True(data.GetGameData().offlineAlways2X);
            Assert.Contains("Package_1001", data.GetGameData().buyPackageIdList);
            // The row created for Package_1001 before the purchase is hidden once that package is
            // bought.
            Assert.False(row.activeSelf);
        }
    }
}
