/*
 * Tests saving and loading. One test plays through the host, removes from the save the fields an
 * older build lacked, records an older version, restarts the host as a live process, and compares
 * the shown values and the save written on pause. The other writes a minimal save and checks that
 * the default inventory is filled in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class Issue21SaveTests
    {
        private const string Block1 = "block1/m_UpgradeObj/m_UpgradeBtn/m_LevelText";
        private const string Stash = "m_ElevatorBase/m_StashedFoodText";
        private const string Coins = "TopPanel/m_MoneyObj/m_MoneyText";

        [Fact]
        public async Task ProgressSurvivesARestartFromAnOlderVersionAndPauseSaves()
        {
            using (var host = new HostRun())
            {
                TowerSave.WriteGuidesDone(host.dataDir);
                // The script unlocks and upgrades the first block to level 2, waits ten seconds
                // and taps the elevator man so the stash is not empty; the final show gives the
                // reference values.
                host.Run("wait 3", "key Alpha7", "key D", "click block1/m_UnlockCoinBtn", "click block1/m_UpgradeBtn",
                    "click PopBlockUpgradePanel/m_UpgradeBtn", "click PopBlockUpgradePanel/m_CloseBtn", "click block1/m_BgBtn",
                    "wait 10", "click m_Elevator/m_Body/m_Man", "wait 4", "show");
                string[] shown = { host.Shown(Coins), host.Shown(Block1), host.Shown(Stash) };
                Assert.Equal("2", shown[1]);
                Assert.NotEqual("0", shown[2]);
                JObject saved = JObject.Parse(File.ReadAllText(host.savePath));

                // What an older version saved: no inventory, package list or doublers; an older version in PlayerPrefs.
                foreach (string field in new[] { "inventoryData", "buyPackageIdList", "onlineAlways2X", "offlineAlways2X" })
                {
                    saved.Remove(field);
                }
                File.WriteAllText(host.savePath, saved.ToString());
                TowerSave.WriteGuidesDone(host.dataDir, "\"LastVersion\": \"0.9.0\"");

                JObject paused;
                // The host runs as a live process so the save can be read right after the pause
                // and before quitting.
                using (Process process = host.Start())
                {
                    // Stderr is read in the background so a full error pipe cannot block the
                    // process while stdout is read line by line.
                    var log = process.StandardError.ReadToEndAsync();
                    process.StandardInput.WriteLine("wait 3\nshow\nkey D\npause\nshow TopPanel");
                    process.StandardInput.Flush();
                    var lines = new List<string>();
                    // Reading stops once the coin line has appeared twice, from the full dump and
                    // from the TopPanel dump after pause, so the save is read only after the pause
                    // has written it.
                    while (lines.Count(line => line.Contains(Coins)) < 2)
                    {
                        lines.Add(process.StandardOutput.ReadLine());
                    }
                    paused = JObject.Parse(File.ReadAllText(host.savePath));
                    process.StandardInput.WriteLine("quit");
                    Assert.True(process.WaitForExit(120000), "host did not exit");
                    host.output = string.Join("\n", lines);
                    host.log = await log;
                }
                Assert.Contains("Load game data", host.log);
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
                Assert.Equal(shown, new[] { host.Shown(Coins), host.Shown(Block1), host.Shown(Stash) });
                Assert.Equal(saved["playerInfoData"]["coinNumStrList"].ToString(), paused["playerInfoData"]["coinNumStrList"].ToString());
                // D was pressed once after the restart, so the paused save holds 100 more diamonds
                // than the earlier one.
                Assert.Equal((int)saved["playerInfoData"]["diamondCount"] + 100, (int)paused["playerInfoData"]["diamondCount"]);
                // Area exit times change with each save, so the paused exit time is swapped for
                // the saved one before the world data is compared.
                Assert.Equal(saved["worldData"].ToString(), paused["worldData"].ToString().Replace(LastExitTime(paused), LastExitTime(saved)));
                Assert.Equal("Item_1001", (string)paused["inventoryData"]["inventoryList"][0]["id"]);
            }
        }

        /// <summary>
        /// Builds the exact JSON text of the first area's lastExitTime, in the save's indented
        /// form, for use in string replacement.
        /// </summary>
        private static string LastExitTime(JObject data)
        {
            return "\"lastExitTime\": \"" + (string)data["worldData"]["countryItemDataList"][0]["areaItemDataList"][0]["lastExitTime"] + "\"";
        }

        [Fact]
        public void ASaveWithoutInventoryGetsTheDefaultOne()
        {
            using (var host = new HostRun())
            {
                // A save that has no inventoryData at all, so loading must supply the default one.
                File.WriteAllText(host.savePath, "{\"playerInfoData\": {\"coinNumStrList\": [\"10\"], \"countryId\": 1}, \"worldData\": {}}");
                host.RunInProcess(() =>
                {
                    InventoryItemData item = Assert.Single(new GameDataHandler().GetInventoryData().inventoryList);
                    Assert.Equal("Item_1001", item.id);
                    Assert.Equal(1, item.count);
                });
            }
        }
    }
}
