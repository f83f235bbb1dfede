/*
 * Tests the map. One host run fails and then succeeds to unlock the second area, enters it and
 * returns to the first area. It checks which floors each area draws and that the rate panel opens
 * on the first map close only. It also checks that the first area's barrier keeps counting down in
 * real time. A last run starts in area 2 and checks the stashed food the first area shows. Between
 * runs the save file is edited directly to set coins, the current area and the stash. A second
 * test checks in process an area's table cost, its dependence on the previous area, and that
 * unlocking marks the data dirty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue12MapTests
    {
        [Fact]
        public void UnlockAndEnterTheSecondAreaAndBackAndTheRatePanelOpensOnTheFirstCloseOnly()
        {
            using (var host = new HostRun())
            {
                // 5e15 coins fall short of the second area's 1e16 price, so the unlock click must
                // raise the "Coin not enough" toast.
                TowerSave.Write(host.dataDir, 5, "5e15");
                host.Run("wait 3", "click TopPanel/m_MapBtn", "wait 1", "show MapPanel", "click m_AreaItemViewList/1/m_UnlockBtn", "wait 0.5", "show ToastPanel");
                Assert.Equal("10aa", host.Shown("m_AreaItemViewList/1/m_UnlockBtn/m_UnlockCostText"));
                Assert.Equal("You are here", host.Shown("m_AreaItemViewList/0/m_FocusTip/m_FocusTipText"));
                Assert.Equal("Coin not enough", host.Shown("ToastPanel/m_ToastText"));

                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                // 1.5e16 covers the 1e16 area price that the second test checks from the table,
                // and the top panel is expected to read 5aa afterwards.
                save["playerInfoData"]["coinNumStrList"] = new JArray("1.5e16");
                File.WriteAllText(host.savePath, save.ToString());

                // Script: unlock the barrier, unlock and enter area 2, then close the map, which
                // opens the rate panel, and rate. Next, go back to area 1 and close the map again;
                // here show RatePanel must match nothing. Finally, show the barrier once via
                // MainGamePanel and again 10 seconds later.
                host.Run("wait 3", "click BarrierItem/m_UnlockBtn", "click TopPanel/m_MapBtn", "wait 1", "click m_AreaItemViewList/1/m_UnlockBtn", "wait 1", "show TopPanel",
                    "click TopPanel/m_MapBtn", "wait 1", "click m_AreaItemViewList/1/m_AreaBtn", "click m_AreaItemViewList/1/m_EnterBtn", "wait 1",
                    "show MainGamePanel", "show MapPanel", "click MapPanel/m_CloseBtn", "wait 1", "show RatePanel", "click RatePanel/m_RateBtn", "wait 1",
                    "click TopPanel/m_MapBtn", "wait 1", "click m_AreaItemViewList/0/m_AreaBtn", "click m_AreaItemViewList/0/m_EnterBtn", "wait 1",
                    "click MapPanel/m_CloseBtn", "wait 1", "show RatePanel", "show MainGamePanel", "wait 10", "show BarrierItem");
                Assert.Equal("5aa", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                Assert.Equal("You are here", host.Shown("m_AreaItemViewList/1/m_FocusTip/m_FocusTipText"));
                string[] lines = host.output.Split('\n');
                // Area 2 draws a lock on block 1 and no upgrade level labels, so none of its
                // floors start unlocked. Area 1's block 5 keeps level 1.
                Assert.Contains(lines, line => line.StartsWith("UIRoot/MainGamePanel/WorldCountry2/") && line.Contains("/block1/m_UnlockBlockObj/"));
                Assert.DoesNotContain(lines, line => line.StartsWith("UIRoot/MainGamePanel/WorldCountry2/") && line.Contains("/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));
                Assert.Equal("1", host.Shown("WorldCountry1/m_ScrollRect/m_ContentRoot/m_ItemRoot/block5/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));
                Assert.Equal("Enjoying the game?", Assert.Single(host.Texts("RatePanel/m_TitleText")));
                Assert.Contains("[StoreReview] review requested", host.log);
                // Back in the first area its barrier counts down once per second, not once per visit.
                int[] waits = host.Texts("BarrierItem/m_WaitObj/m_WaitTimeText").Select(time => (int)TimeSpan.Parse(time).TotalSeconds).ToArray();
                // Two barrier readings about 10 seconds apart must differ by about 10 seconds.
                Assert.InRange(waits[0] - waits[1], 9, 11);
                // The second show RatePanel matching nothing is the expected error. It shows the
                // panel did not reopen on the second map close.
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel", "host: show RatePanel: nothing matches" }, StartupTests.Errors(host.log));

                // Started in area 2, the first area entered from the map shows the food its elevator had stashed.
                save = JObject.Parse(File.ReadAllText(host.savePath));
                // Setting curAreaId to 2 makes the next launch start in area 2. The 5000 stash
                // written through UpgradeSave.Area must show as 5K after entering the first area
                // from the map. It must still read 5000 in the save afterwards.
                save["worldData"]["curAreaId"] = 2;
                UpgradeSave.Area(save)["elevatorData"]["foodStashed"] = "5000";
                File.WriteAllText(host.savePath, save.ToString());
                host.Run("wait 1", "click TopPanel/m_MapBtn", "wait 1", "click m_AreaItemViewList/0/m_AreaBtn", "click m_AreaItemViewList/0/m_EnterBtn", "wait 1",
                    "click MapPanel/m_CloseBtn", "show m_ElevatorBase/m_StashedFoodText");
                Assert.Equal("5K", host.Shown("WorldCountry1/m_ScrollRect/m_ContentRoot/m_Elevator/m_ElevatorBase/m_StashedFoodText"));
                Assert.Equal("5000", (string)UpgradeSave.Area(JObject.Parse(File.ReadAllText(host.savePath)))["elevatorData"]["foodStashed"]);
            }
        }

        [Fact]
        public void AnAreaCostsItsTableCostAndTheThirdNeedsTheSecondUnlocked()
        {
            TowerSave.Load(5);
            // Loads the area factor table from the test tables before any cost is asked for.
            TDAreaFactorConfigTable.Parse(TowerSave.Table("AreaFactorConfig"));
            WorldData.AreaItemData area2 = TSingleton<GameDataMgr>.S.GetWorldData().GetCountryItemData(1).GetAreaItemData(2);
            // Area 3 is built by hand with an empty block list and an empty barrier list. Its
            // IsLastAreaUnlocked answer changes only when area 2 is unlocked below.
            var area3 = new WorldData.AreaItemData(1, 3, 0, false, new List<WorldData.BlockItemData>(), new List<WorldData.BarrierItemData>());
            Assert.True(area2.IsLastAreaUnlocked());
            Assert.False(area3.IsLastAreaUnlocked());
            Assert.Equal(1e16, area2.GetUnlockCost());

            // Clearing the dirty flag first shows that OnAreaUnlocked is what sets it.
            GameDataHandler.s_DataDirtyRecorder.ClearDataDirty();
            area2.OnAreaUnlocked();
            Assert.True(area2.isUnlocked);
            Assert.True(GameDataHandler.s_DataDirtyRecorder.isDataDirty);
            Assert.True(area3.IsLastAreaUnlocked());
        }
    }
}
