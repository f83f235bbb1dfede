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
    /// unlocked; last played now.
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
            string guides = string.Join(",", Enumerable.Range(1, 12).Select(id => "\"GuideFinish_" + id + "\": 1"));
            File.WriteAllText(Path.Combine(dataDir, "PlayerPrefs.json"), "{\"ints\": {" + guides + "}}");
        }

        /// <summary>
        /// Loads such a save into this process's GameDataMgr, as the game does at start.
        /// </summary>
        public static void Load(string dataDir, int floors)
        {
            Write(dataDir, floors, "10");
            string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            try
            {
                TSingleton<GameDataMgr>.S.Init();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            }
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
