/*
 * Tests the guide flow end to end and in isolation. The first test scripts a HostRun with wait,
 * show, tap and click commands and checks the order of the printed UI lines. It then runs the same
 * host again to check that a restart resumes from the saved PlayerPrefs. The other tests parse two
 * small in-memory guide tables, start a GuideMgr inside the host process and advance EngineLoop
 * one frame after each event; a guide counts as finished once PlayerPrefs holds GuideFinish_<id> =
 * 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue05GuideTests
    {
        [Fact]
        public void ANewGameLeadsThroughTheFirstGuidesToAnUnlockedKitchenAndKeepsThemAfterARestart()
        {
            using (var host = new HostRun())
            {
                host.Run("wait 3", "show GuideWordsPanel", "show block1", "tap", "wait 1", "show GuideWordsPanel", "show block1",
                    "click block1/m_UnlockCoinBtn", "wait 1", "show TipPanel", "click MaskPanel", "wait 1", "show");
                // Trailing carriage returns are trimmed so the exact IndexOf matches below also
                // work on CRLF output; a missing line gives -1 and fails the order check.
                var lines = host.output.Split('\n').Select(line => line.TrimEnd('\r')).ToList();
                // Block 1 is hidden during guide 1, then offered for 10 coins; the tip shows the new dish, its mask closes it,
                // and guide 3 starts on the unlocked kitchen.
                int welcome = lines.IndexOf("UIRoot/GuideWordsPanel/m_Body/m_DisText: Welcome to your food tower! Tap anywhere to begin.");
                int unlockWords = lines.IndexOf("UIRoot/GuideWordsPanel/m_Body/m_DisText: Tap Unlock to open your first kitchen.");
                int cost = lines.FindIndex(line => line.EndsWith("/block1/m_UnlockBlockObj/m_UnlockCoinBtn/m_UnlockCostCoinText: 10"));
                int tip = lines.IndexOf("UIRoot/TipPanel/m_DescribeText: Fried Rice");
                int kitchenWords = lines.IndexOf("UIRoot/GuideWordsPanel/m_Body/m_DisText: Tap your kitchen to get the chef cooking.");
                Assert.True(welcome >= 0 && welcome < unlockWords && unlockWords < cost && cost < tip && tip < kitchenWords, host.output);
                // Nothing about block 1's unlock or name may be printed before the unlock words,
                // so the block stays hidden through guide 1.
                Assert.DoesNotContain(lines.Take(unlockWords), line => line.Contains("/block1/m_UnlockBlockObj/") || line.Contains("/block1/m_BlockNameText"));
                Assert.DoesNotContain(lines.Skip(kitchenWords), line => line.StartsWith("UIRoot/TipPanel/"));
                Assert.Equal("1", host.Shown("block1/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));
                Assert.Equal("0", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                // Exactly this one error is tolerated; any other error in the log fails the test.
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));

                // A second Run on the same host is a restart on the same data directory: guide 3
                // shows again because only guide 2 was recorded as finished.
                host.Run("wait 3", "show");
                Assert.Equal("Tap your kitchen to get the chef cooking.", host.Shown("GuideWordsPanel/m_Body/m_DisText"));
                Assert.Equal("1", host.Shown("block1/m_UpgradeObj/m_UpgradeBtn/m_LevelText"));
                string prefs = File.ReadAllText(Path.Combine(host.dataDir, "PlayerPrefs.json"));
                Assert.Contains("\"GuideFinish_2\": 1", prefs);
                Assert.DoesNotContain("GuideFinish_3", prefs);
            }
        }

        // Guide 1 has no trigger, guide 2 waits for the shop button; each step ends on a panel event.
        private const string Guides = "Id\tTrigger\tJumpTrigger\n1\t\t\n2\tGameEventTrigger(OnShopBtnShowed)\t\n";
        private const string Steps = "Id\tGuideId\tCommands\n101\t1\tWaitEventCommand(OnShopPanelShowed)\n201\t2\tWaitEventCommand(OnInventoryPanelShowed)\n";

        [Fact]
        public void AFinishedGuideDoesNotRunAgain()
        {
            RunGuides(() =>
            {
                // With guide 1 already finished, guide 2 can finish even though the
                // OnShopPanelShowed event that guide 1's step waits for is never sent.
                PlayerPrefs.SetInt("GuideFinish_1", 1);
                StartGuideMgr();
                Send(EventID.OnShopBtnShowed);
                Send(EventID.OnInventoryPanelShowed);
                Assert.Equal(1, PlayerPrefs.GetInt("GuideFinish_2", 0));
            });
        }

        [Fact]
        public void AGuideWhoseTriggerIsNotReadyDoesNotStart()
        {
            RunGuides(() =>
            {
                StartGuideMgr();
                // Guide 1 has no trigger, so it is already running and this event ends it; the
                // inventory event that follows cannot finish guide 2 before its shop-button
                // trigger is sent.
                Send(EventID.OnShopPanelShowed);
                Assert.Equal(1, PlayerPrefs.GetInt("GuideFinish_1", 0));
                Send(EventID.OnInventoryPanelShowed);
                Assert.Equal(0, PlayerPrefs.GetInt("GuideFinish_2", 0));
                Send(EventID.OnShopBtnShowed);
                Send(EventID.OnInventoryPanelShowed);
                Assert.Equal(1, PlayerPrefs.GetInt("GuideFinish_2", 0));
            });
        }

        [Fact]
        public void ALaterGuidesEventSentWhileAnEarlierGuideRunsStartsItWhenItsTurnComes()
        {
            RunGuides(() =>
            {
                StartGuideMgr();
                // The shop button shows while guide 1 still waits; guide 2 must keep that trigger
                // and start once guide 1 ends, or the inventory event would not finish it.
                Send(EventID.OnShopBtnShowed);
                Send(EventID.OnShopPanelShowed);
                Send(EventID.OnInventoryPanelShowed);
                Assert.Equal(1, PlayerPrefs.GetInt("GuideFinish_2", 0));
            });
        }

        private static void RunGuides(Action test)
        {
            using (var dir = new HostRun())
            {
                dir.RunInProcess(() =>
                {
                    try
                    {
                        EngineLoop.Reset();
                        TSingleton<GuideObjectMgr>.S.Init();
                        TDGuideTable.Parse(Encoding.UTF8.GetBytes(Guides));
                        TDGuideStepTable.Parse(Encoding.UTF8.GetBytes(Steps));
                        test();
                    }
                    finally
                    {
                        // The shipped tables are parsed back so later tests do not see the
                        // two-guide tables.
                        TDGuideTable.Parse(TowerSave.Table("guide"));
                        TDGuideStepTable.Parse(TowerSave.Table("guide_step"));
                        EngineLoop.Reset();
                    }
                });
            }
        }

        private static void StartGuideMgr()
        {
            GuideMgr mgr = new GameObject("GuideMgr").AddComponent<GuideMgr>();
            mgr.InitGuideMgr();
            mgr.StartGuide();
            // One frame lets the manager start guide 1 before the test sends any event.
            EngineLoop.RunFrame(EngineLoop.FrameTime);
        }

        private static void Send(EventID id)
        {
            TSingleton<EventSystem>.S.Send(id);
            // Runs one frame so the work this event causes is done before the caller reads
            // PlayerPrefs.
            EngineLoop.RunFrame(EngineLoop.FrameTime);
        }
    }
}
