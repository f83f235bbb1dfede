/*
 * Tests the recipe panel. Through the host it opens the panel on a save with 3 floors, 12345 coins
 * and 77 diamonds, presses D between two dumps and closes it. In process it opens the panel
 * directly and checks which of its 30 dish icons are set.
 */
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue19RecipeTests
    {
        [Fact]
        public void RecipePanelShowsTheCountAndTheCurrentCountersAndCloses()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 3, "12345", 77);
                // Pressing D adds 100 diamonds between the dumps (77 then 177), while the coins
                // stay at 12345, shown rounded as 12.35K.
                host.Run("wait 3", "click TopPanel/m_RecipeBtn", "wait 1", "show RecipePanel", "key D", "wait 1", "show RecipePanel",
                    "click RecipePanel/m_CloseBtn", "wait 1", "show");
                Assert.Equal(new[] { "3/30", "3/30" }, host.Texts("RecipePanel/m_RecipeCountText"));
                Assert.Equal(new[] { "12.35K", "12.35K" }, host.Texts("RecipePanel/m_CoinNumText"));
                Assert.Equal(new[] { "77", "177" }, host.Texts("RecipePanel/m_DiamondNumText"));
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }

        [Fact]
        public void RecipePanelSetsTheDishIconOfEachUnlockedFloor()
        {
            TowerSave.Load(3);
            TDBlockInfoConfigTable.Parse(TowerSave.Table("BlockInfoConfig"));
            UIDataTable.AddPanelData(UIID.RecipePanel, null, "GamePanels/RecipePanel", true);
            try
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RecipePanel);
                RecipeIconView[] icons = TMonoSingleton<UIMgr>.S.FindPanel(UIID.RecipePanel).GetComponentsInChildren<RecipeIconView>();
                Assert.Equal(30, icons.Length);
                // An icon counts as set when its image has a scale of 0.7, in which case its
                // sprite name is taken; with three floors unlocked, the fourth icon yields null.
                Assert.Equal(new[] { "Food_1101", "Food_1102", "Food_1103", null }, icons.Take(4).Select(icon => icon.IconImg.transform.localScale.x == 0.7f ? icon.IconImg.sprite.name : null));
            }
            finally
            {
                // Closing the panel and resetting the engine loop keeps this panel and any queued
                // frames out of later tests.
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.RecipePanel);
                EngineLoop.Reset();
            }
        }
    }
}
