/*
 * Tests the inventory of boost items. One test drives the host through using a boost, waiting it
 * out and buying another, then edits the save to restart with an ad boost and extra stored items.
 * Three in-process tests build InventoryData through the Loaded helper and check how in-use boosts
 * merge and expire and how item counts fall until the item is removed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue16InventoryTests
    {
        [Fact]
        public void UsedBoostRunsOutAndBoughtBoostIsStoredAlsoAfterARestart()
        {
            using (var host = new HostRun())
            {
                TowerSave.WriteGuidesDone(host.dataDir);
                // The script uses the stored 5-minute boost, waits 300 seconds so it runs out,
                // then buys a 30-minute boost in the shop; host.output collects every "show" dump
                // in order.
                host.Run("wait 3", "click TopPanel/m_PropBtn", "wait 1", "show InventoryPanel", "click InventoryItem/m_Btn", "wait 1",
                    "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show InventoryPanel", "wait 300", "show InventoryPanel",
                    "click InventoryPanel/m_ShopBtn", "wait 1", "click ShopGroupItem3/m_ItemRoot/ShopItem1/m_BuyBtn", "wait 1",
                    "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show InventoryPanel");
                string shown = host.output;
                Assert.Contains("m_SaveItemRoot/InventoryItem/m_TimeText: 5m\n", shown);
                // About a second has passed since use, so the 5-minute timer reads 00:04:5x and
                // only that prefix is checked.
                Assert.Contains("m_InUseItemRoot/InUseItem/m_TimeText: 00:04:5", shown);
                // Only the text after the last x2 rate is checked, which is the dump taken after
                // the boost ran out and the new item was bought.
                string afterUse = shown.Substring(shown.LastIndexOf("m_AllBoostRateText: =x2", StringComparison.Ordinal));
                Assert.DoesNotContain("InUseItem", afterUse);
                Assert.Contains("m_AllBoostRateText: =x1\n", afterUse);
                Assert.Contains("m_SaveItemRoot/InventoryItem/m_TimeText: 30m\n", afterUse);
                Assert.DoesNotContain("Exception", host.log);

                // With an ad boost running, every change of the total rate shows it doubled.
                string endTime = DateTime.Now.AddSeconds(60).ToString(CultureInfo.InvariantCulture);
                // The replacements match the save's default field text exactly; they add an hour
                // of ad boost, a running rate-3 boost that ends in 60 seconds, and an Item_2001 at
                // the front of the inventory.
                File.WriteAllText(host.savePath, File.ReadAllText(host.savePath).Replace("\"adBoostTime\": 0", "\"adBoostTime\": 3600")
                    .Replace("\"inUseList\": []", "\"inUseList\": [{\"rate\": 3, \"endTime\": \"" + endTime + "\"}]")
                    .Replace("\"inventoryList\": [", "\"inventoryList\": [{\"id\": \"Item_2001\", \"count\": 1}, "));
                host.Run("wait 3", "click TopPanel/m_PropBtn", "wait 1", "show InventoryPanel", "click InventoryItem/m_Btn", "wait 1",
                    "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show EffectActivePanel", "click InventoryItem/m_Btn", "wait 1",
                    "click ConfirmOneBtnPanel/m_ConfirmBtn", "wait 1", "show InventoryPanel", "wait 60", "show InventoryPanel");
                // The gold item stored first is used too.
                Assert.Equal("Instantly earn 30 minutes of income", host.Texts("EffectActivePanel/m_ConfirmBtn/m_ConfirmText")[0]);
                // The rates trace as follows: 3 running, doubled by the ad boost, gives x6; using
                // the next item adds 2, so (3+2)*2 gives x10; after the 60 seconds the rate-3
                // boost ends, leaving 2*2 = x4.
                Assert.Equal(new[] { "=x6", "=x10", "=x4" }, host.Texts("m_AllBoostRateText"));
            }
        }

        [Fact]
        public void SameRateExtendsAndOtherRatesAdd()
        {
            InventoryData data = Loaded();
            // The same rate used twice extends one entry, so 60 plus 30 seconds puts its end about
            // 90 seconds ahead, and the range allows for elapsed time.
            data.SaveInInUseList(2, 60);
            data.SaveInInUseList(2, 30);
            Assert.Single(data.inUseList);
            Assert.InRange((DateTime.Parse(data.GetInUseItem(2).endTime) - DateTime.Now).TotalSeconds, 85, 91);
            Assert.Equal(2, data.GetAllBoostRate());
            // A different rate gets its own entry, and the total becomes 2+3 = 5.
            data.SaveInInUseList(3, 60);
            Assert.Equal(5, data.GetAllBoostRate());
        }

        [Fact]
        public void ExpiredBoostsAreDroppedOnLoad()
        {
            // The end times are written with current-culture ToString; Init drops the one that
            // ended ten seconds ago and keeps the rate-3 entry.
            InventoryData data = Loaded(new InUseItemData(2, DateTime.Now.AddSeconds(-10).ToString()),
                new InUseItemData(3, DateTime.Now.AddSeconds(60).ToString()));
            Assert.Equal(3, data.inUseList.Single().rate);
            Assert.Equal(3, data.GetAllBoostRate());
        }

        [Fact]
        public void UsingTheLastOfAnItemRemovesIt()
        {
            InventoryData data = Loaded();
            data.SaveInInventory("Item_1002", 2);
            // Item_1002 added with a count of 2 keeps 1 after one use, while the default single
            // Item_1001 is removed entirely after one use.
            data.DoItemUse("Item_1002", 1, 2, 1800);
            data.DoItemUse("Item_1001", 1, 2, 300);
            Assert.Equal(1, data.GetInventoryItem("Item_1002").count);
            Assert.Null(data.GetInventoryItem("Item_1001"));
            Assert.Equal("Item_1002", data.inventoryList.Single().id);
        }

        /// <summary>
        /// Starts from default data and adds the given in-use boosts before Init, so Init treats
        /// them as if they came from a save.
        /// </summary>
        private static InventoryData Loaded(params InUseItemData[] inUse)
        {
            InventoryData data = new InventoryData();
            data.SetDefaultValue();
            data.inUseList.AddRange(inUse);
            data.Init();
            return data;
        }
    }
}
