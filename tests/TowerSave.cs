using System;
using System.IO;
using System.Linq;
using Ixberex;
using Newtonsoft.Json;
using SydaTia.Game;

namespace Game.Tests
{
    /// <summary>
    /// A save as an earlier session leaves it: guides 1 to 12 finished; country 1 with area 1 (current) and
    /// area 2 (locked), each with 30 floors and the 5 barriers of BarrierConfig; the first floors of area 1
    /// unlocked; last played now. Also the shipped tables that the in-process tests read.
    /// </summary>
    public static class TowerSave
    {
        private static readonly int[] BarrierTimes = { 120, 300, 600, 1200, 1800 };

        public static void Write(string dataDir, int floors, string coins, int diamonds = 50)
        {
            var save = new
            {
                playerInfoData = new { coinNumStrList = new[] { coins }, countryId = 1, diamondCount = diamonds, lastPlayTime = GameExtensions.GetTimeStamp() },
                worldData = new
                {
                    curCountryId = 1,
                    curAreaId = 1,
                    countryItemDataList = new[] { new { countryId = 1, isUnlocked = true, areaItemDataList = new[] { Area(1, floors), Area(2, 0) } } },
                },
            };
            File.WriteAllText(Path.Combine(dataDir, "GameData.json"), JsonConvert.SerializeObject(save));
            WriteGuidesDone(dataDir);
        }

        /// <summary>
        /// Writes the PlayerPrefs of guides 1 to 12 finished and, when given, of the string prefs (JSON members).
        /// </summary>
        public static void WriteGuidesDone(string dataDir, string strings = null)
        {
            string guides = string.Join(",", Enumerable.Range(1, 12).Select(id => "\"GuideFinish_" + id + "\": 1"));
            string stringPrefs = strings == null ? "" : ", \"strings\": {" + strings + "}";
            File.WriteAllText(Path.Combine(dataDir, "PlayerPrefs.json"), "{\"ints\": {" + guides + "}" + stringPrefs + "}");
        }

        /// <summary>
        /// Loads the tables and such a save into this process's GameDataMgr, as the game does at start.
        /// </summary>
        public static void Load(int floors, string coins = "10", int diamonds = 50)
        {
            LoadTables();
            using (var dir = new HostRun())
            {
                Write(dir.dataDir, floors, coins, diamonds);
                dir.RunInProcess(() => TSingleton<GameDataMgr>.S.Init());
            }
        }

        /// <summary>
        /// Parses the shipped tables that the floor, elevator, ground, barrier and shop rules read.
        /// </summary>
        public static void LoadTables()
        {
            TDKitchenConfigTable.Parse(Table("KitchenConfig"));
            TDElevatorConfigTable.Parse(Table("ElevatorConfig"));
            TDTransportConfigTable.Parse(Table("TransportConfig"));
            TDBarrierConfigTable.Parse(Table("BarrierConfig"));
            TDMonsterWeightConfigTable.Parse(Table("MonsterWeightConfig"));
            TDPropItemConfigTable.Parse(Table("PropItemConfig"));
            TDPackageItemConfigTable.Parse(Table("PackageItemConfig"));
            TDPurchaseTable.Parse(Table("Purchase"));
        }

        /// <summary>
        /// The bytes of the shipped table of the given name.
        /// </summary>
        public static byte[] Table(string name)
        {
            return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/" + name + ".txt"));
        }

        private static object Area(int areaId, int floors)
        {
            return new
            {
                countryId = 1,
                areaId,
                isUnlocked = areaId == 1,
                blockItemDataList = Enumerable.Range(1, 30).Select(block => new { countryId = 1, areaId, blockId = block, level = 1, isUnlocked = block <= floors }),
                barrierItemDataList = Enumerable.Range(1, 5).Select(id => new { countryId = 1, areaId, barrierId = id, waitTime = BarrierTimes[id - 1], positionBlockId = 5 * id }),
                groundData = new { },
                elevatorData = new { },
            };
        }
    }
}
