using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue18AdBoostTests
    {
        /// <summary>
        /// The countdowns that the run's `show` commands printed, in seconds.
        /// </summary>
        private static int[] CountDowns(HostRun host)
        {
            const string path = "ADIncreaseIncomePanel/m_CountDownText: ";
            return host.output.Split('\n').Where(line => line.Contains(path))
                .Select(line => (int)TimeSpan.Parse(line.Substring(line.IndexOf(path) + path.Length).TrimEnd('\r')).TotalSeconds).ToArray();
        }

        [Fact]
        public void TheBoostButtonShowsTheTimeLeftAndTheAdAddsFourHoursThatCountDown()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 14, "10");
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                save["playerInfoData"]["adBoostTime"] = 3600;
                File.WriteAllText(host.savePath, save.ToString());
                host.Run("wait 3", "click TopPanel/m_BoostBtn", "wait 1", "show ADIncreaseIncomePanel", "click ADIncreaseIncomePanel/m_AdWatchBtn", "wait 1",
                    "show ADIncreaseIncomePanel", "wait 10", "show ADIncreaseIncomePanel");
                int[] left = CountDowns(host);
                Assert.Equal("Income Boost", host.Shown("ADIncreaseIncomePanel/m_TitleText"));
                Assert.InRange(left[0], 3590, 3600);
                Assert.InRange(left[1] - left[0], 14400 - 2, 14400);
                Assert.InRange(left[1] - left[2], 9, 11);
                Assert.InRange((int)JObject.Parse(File.ReadAllText(host.savePath))["playerInfoData"]["adBoostTime"], left[2] - 2, left[2]);
                Assert.Contains("AdDisplayer: ADIncreaseIncomeBonus ends, shown: True, rewarded: True", host.log);
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }

        /// <summary>
        /// The coins a ground worker pays for 100 food with the given boost time left.
        /// </summary>
        private static double PayFor100Food(int adBoostTime)
        {
            PlayerInfoData player = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            player.adBoostTime = adBoostTime;
            GameObject view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WorkerOnGround"));
            WorkerOnGround worker = view.GetComponent<WorkerOnGround>();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(WorkerOnGround).GetField("m_PickedFood", flags).SetValue(worker, 100d);
            typeof(WorkerBase).GetField("m_RectTransform", flags).SetValue(worker, view.GetComponent<RectTransform>());
            double before = player.GetCoinNum();
            typeof(WorkerOnGround).GetMethod("FeedKingFood", flags).Invoke(worker, null);
            return player.GetCoinNum() - before;
        }

        [Fact]
        public void TheGroundPaysDoubleWhileBoostTimeIsLeft()
        {
            using (var dir = new HostRun())
            {
                TDMonsterWeightConfigTable.Parse(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/MonsterWeightConfig.txt")));
                TowerSave.Load(dir.dataDir, 3);
                TSingleton<UILoader>.S.Init();
                try
                {
                    Assert.Equal(100, PayFor100Food(0));
                    Assert.Equal(200, PayFor100Food(1));
                    Assert.Equal(200, PayFor100Food(14400));
                }
                finally
                {
                    EngineLoop.Reset();
                }
            }
        }
    }
}
