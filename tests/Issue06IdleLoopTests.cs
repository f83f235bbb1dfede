/*
 * Tests the idle production loop: cooks fill a floor's food container, the elevator carries the
 * food to the ground and a ground carrier turns it into coins. The first test edits the save JSON
 * between host runs. One tap per worker must move 5 food through every stage, and floors raised to
 * level 5 must then earn on their own. The other two tests drive an Elevator and a WorkerOnGround
 * directly inside a world loaded by InWorld, which resets EngineLoop before and after.
 */
using System;
using System.Globalization;
using System.IO;
using Ixberex;
using Newtonsoft.Json.Linq;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Issue06IdleLoopTests
    {
        [Fact]
        public void TapsCarryTheFoodOfFloorOneIntoCoinsAndFromLevelFiveTheLoopRunsByItself()
        {
            using (var host = new HostRun())
            {
                TowerSave.Write(host.dataDir, 1, "0");
                JObject save = JObject.Parse(File.ReadAllText(host.savePath));
                // The save is edited before the host first runs, so the game starts with 95
                // already in totalGetMoney.
                save["worldData"]["countryItemDataList"][0]["totalGetMoney"] = 95;
                File.WriteAllText(host.savePath, save.ToString());

                // Without auto-move each trip takes one tap: a cook's first trip takes about 9 s, the elevator's 2.5 s, a
                // carrier's 3 s (walks vary a little per worker).
                host.Run("wait 3", "click Cook_Content/m_BgBtn", "wait 12", "show Cook_Content", "click m_Elevator/m_Man", "wait 4",
                    "show m_ElevatorBase", "click m_GroundView/m_BtnBg", "wait 5", "show TopPanel");
                // Each stage is shown right after its own trip, so each reports the same 5 food:
                // cooked, stashed at the ground, then sold for 5 coins.
                Assert.Equal("5", host.Shown("Cook_Content/m_FoodContainerNumText"));
                Assert.Equal("5", host.Shown("m_ElevatorBase/m_StashedFoodText"));
                Assert.Equal("5", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                Assert.Equal("0.6/s", host.Shown("TopPanel/m_MoneyPerSecObj/m_MoneyPerSecText"));
                // 95 + 5 earned reaches the monster's first limit of 100.
                JToken country = JObject.Parse(File.ReadAllText(host.savePath))["worldData"]["countryItemDataList"][0];
                Assert.Equal(1, (int)country["monsterLevel"]);

                // The save is read again as the first run left it, so its coins and monster level
                // carry into the second run.
                save = JObject.Parse(File.ReadAllText(host.savePath));
                // Zero-based indexes 0 to 2 are the first three blocks; each is unlocked and set
                // to level 5, the level from which the test expects workers to run without taps.
                for (int block = 0; block < 3; block++)
                {
                    save["worldData"]["countryItemDataList"][0]["areaItemDataList"][0]["blockItemDataList"][block]["level"] = 5;
                    save["worldData"]["countryItemDataList"][0]["areaItemDataList"][0]["blockItemDataList"][block]["isUnlocked"] = true;
                }
                File.WriteAllText(host.savePath, save.ToString());
                host.Run("wait 60", "show TopPanel");
                // Floor 1 alone brings about 45 coins a minute; the elevator visits all three floors on each trip.
                Assert.True(double.Parse(host.Shown("TopPanel/m_MoneyObj/m_MoneyText"), CultureInfo.InvariantCulture) >= 60, host.output);
                Assert.Equal("28.4/s", host.Shown("TopPanel/m_MoneyPerSecObj/m_MoneyPerSecText"));
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, StartupTests.Errors(host.log));
            }
        }

        [Fact]
        public void TheElevatorTakesTheSmallerOfItsSpaceLeftAndTheFloorsFoodAndGoesBackToTheGroundWhenFull()
        {
            InWorld(2, () =>
            {
                var world = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WorldCountry1"));
                Elevator elevator = world.GetComponentInChildren<Elevator>();
                // FloorMgr is cleared and given three positions so indexes 0 to 2 exist; index 0
                // is the ground, where a full elevator returns.
                TSingleton<FloorMgr>.S.Clear();
                TSingleton<FloorMgr>.S.OnSingletonInit();
                for (int floor = 0; floor < 3; floor++)
                {
                    TSingleton<FloorMgr>.S.AddFloorPos(Vector3.zero);
                }
                elevator.Init();
                WorldData.ElevatorItemData data = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData();
                WorldData.BlockItemData floor1 = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1);

                // Capacity 20 at level 1: holding 10, a floor with 5 gives 5 and the elevator goes on up.
                elevator.CurrentFloorIndex = 1;
                data.SetFoodInElevator(10);
                floor1.SetCurFoodNum(5);
                // The food is set directly on the data, so the cache is refreshed before each
                // GetFood.
                elevator.UpdateGetFoodCache();
                elevator.GetFood();
                Assert.Equal(15, data.GetFoodInElevator());
                Assert.Equal(0, floor1.GetCurFoodNum());
                elevator.SetNextIndex();
                Assert.Equal(2, elevator.NextFloorIndex);

                // Holding 15, a floor with 50 gives the 5 that fit; full, it goes back to the ground.
                floor1.SetCurFoodNum(50);
                elevator.UpdateGetFoodCache();
                elevator.GetFood();
                Assert.Equal(20, data.GetFoodInElevator());
                Assert.Equal(45, floor1.GetCurFoodNum());
                elevator.SetNextIndex();
                Assert.Equal(0, elevator.NextFloorIndex);
            });
        }

        [Fact]
        public void ACarrierIsPaidItsFoodTimesTheItemBoostsTimesTwoForTheAdBoostAndTwoForOnlineAlwaysDouble()
        {
            InWorld(1, () =>
            {
                TSingleton<UILoader>.S.Init();
                GameDataMgr game = TSingleton<GameDataMgr>.S;
                game.GetInventoryData().inUseList.Add(new InUseItemData(2, "0"));
                game.GetInventoryData().inUseList.Add(new InUseItemData(3, "0"));
                game.GetPlayerInfoData().AddAdBoostTime(100);
                game.GetGameData().onlineAlways2X = true;
                game.GetWorldData().GetCurAreaData().GetElevatorData().AddFoodStashed(10);
                double coins = game.GetPlayerInfoData().GetCoinNum();

                var worker = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WorkerOnGround"))).GetComponent<WorkerOnGround>();
                Transform spot = new GameObject("spot").transform;
                // Every target is the same spot, so the carrier's walks have no distance to cover
                // within the 90 frames.
                worker.Init(spot, spot, spot, new GroundController(new GameObject("ground").AddComponent<GroundView>()));
                worker.StartMove();
                for (int i = 0; i < 90; i++)
                {
                    EngineLoop.RunFrame(EngineLoop.FrameTime);
                }
                // 10 stashed food × (2 + 3) item boosts × 2 for the ad boost × 2 for online-always
                // = 200 coins above the starting balance, checked for exact equality.
                Assert.Equal(coins + 10 * (2 + 3) * 2 * 2, game.GetPlayerInfoData().GetCoinNum());
            });
        }

        private static void InWorld(int floors, Action test)
        {
            try
            {
                // Reset runs before loading so objects left by an earlier test are not part of
                // this world.
                EngineLoop.Reset();
                TowerSave.Load(floors);
                test();
            }
            finally
            {
                EngineLoop.Reset();
            }
        }
    }
}
