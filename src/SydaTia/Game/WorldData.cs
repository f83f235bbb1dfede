/*
 * Holds the saved world progress as a tree: countries hold areas, and each area holds blocks,
 * barriers, a ground level and an elevator. SetDefaultValue builds a fresh tree. Init then looks
 * up the current country and area into cached fields, loads the elevator's stored food strings
 * into numbers, and applies offline time to barrier waits. Most WorldData accessors forward to the
 * cached current area, so Init must run before them. The nested item classes change their own
 * fields, then mark the world dirty through the GameDataMgr singleton and raise events through
 * EventSystem. Costs, income and wait times come from the config tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class WorldData : DataDirtyHandler
    {
        /// <summary>
        /// Country and area ids start at 1, matching the ids SetDefaultValue assigns, so the
        /// default points at the first area of the first country.
        /// </summary>
        public int curCountryId = 1;
        public int curAreaId = 1;
        /// <summary>
        /// Persistent tree of every country. Lookups scan it in order and return the first match,
        /// so duplicate ids would hide later entries.
        /// </summary>
        public List<CountryItemData> countryItemDataList = new List<CountryItemData>();

        #region cached

        /// <summary>
        /// These caches are filled only by Init and OnAreaChanged. Until one of them runs, they are
        /// null and every method that forwards to them fails.
        /// </summary>
        private CountryItemData m_CurCountryData;
        private AreaItemData m_CurAreaData;

        #endregion

        public WorldData()
        {
        }
		
        /// <summary>
        /// Switches the current area. The old area's exit time is stamped before the cached
        /// references move to the new one.
        /// </summary>
        public void OnAreaChanged(int countryId, int areaId)
        {
            // OnExit must run on the outgoing area while m_CurAreaData still points at it, so that
            // area's offline time can later be measured from now.
            m_CurAreaData.OnExit();

            this.curCountryId = countryId;
            this.curAreaId = areaId;

            // Both lookups log and return null on an unknown id, and the next lines then
            // dereference the result. Callers must pass ids that exist in countryItemDataList.
            m_CurCountryData = GetCountryItemData(curCountryId);
            m_CurAreaData = m_CurCountryData.GetAreaItemData(areaId);
            // The new area's elevator stores its food amounts as strings, and Init parses them
            // into the doubles its getters return. Without this step, they read 0.
            m_CurAreaData.GetElevatorData().Init();
        }

        public void OnEnterArea()
        {
            Log.i("on enter area");

            // 初始化退出时间
            m_CurAreaData.lastExitTime = TSingleton<GameDataMgr>.S.GetPlayerInfoData().lastPlayTime;

            // GetOfflineTime measures from the exit time just written above. It returns -1 only
            // when that string is empty.
            var offlineTime = m_CurAreaData.GetOfflineTime();

            // Only barriers that are unlocked and still waiting lose time. Locked barriers keep
            // their full wait, and finished ones are left alone.
            foreach (var barrierItemData in m_CurAreaData.barrierItemDataList)
            {
                if (!barrierItemData.isWaitDone && barrierItemData.isUnlocked)
                {
                    //登录减去等待时间
                    barrierItemData.SubWaitTime((int) offlineTime);
                    // The offline seconds are truncated to int before subtraction. For example, a
                    // 600 second wait with 250.7 seconds offline becomes 350.
                    Log.i("barrier sub wait time : " + barrierItemData.barrierId + " offline time : " + offlineTime);
                }
            }
        }

        public AreaItemData GetCurAreaData()
        {
            return m_CurAreaData;
        }
		
        public CountryItemData GetCurrentCountryData()
        {
            return GetCountryItemData(curCountryId);
        }

        /// <summary>
        /// Linear search by countryId. A miss is logged as an error and yields null, which callers
        /// such as Init and OnAreaChanged do not check.
        /// </summary>
        public CountryItemData GetCountryItemData(int countryId)
        {
            foreach (var item in countryItemDataList)
            {
                if (item.countryId == countryId)
                {
                    return item;
                }
            }

            Log.e("Country data is null, country id is: " + countryId);
            return null;
        }

        /// <summary>
        /// Reads from the cached current area, so Init or OnAreaChanged must have run first.
        /// </summary>
        private List<BlockItemData> GetBlockDataList(int countryId, int areaId)
        {
            countryId = Mathf.Clamp(countryId - 1, 0, 0);
            areaId = Mathf.Clamp(areaId - 1, 0, 1);
            return m_CurAreaData.blockItemDataList;
        }

        /// <summary>
        /// Builds the default tree: Define.COUNTRY_NUM countries, each with
        /// Define.AREA_PER_COUNTRY_NUM areas, all with 1-based ids. Only country 1 and its area 1
        /// start unlocked. It appends to countryItemDataList without clearing, so it expects an
        /// empty list.
        /// </summary>
        public void SetDefaultValue()
        {
            for (int i = 0; i < Define.COUNTRY_NUM; i++)
            {
                int countryIndex = i + 1;
                bool countryUnlocked = countryIndex == 1;
                List<AreaItemData> areaDataList = new List<AreaItemData>();
                // The country keeps a reference to areaDataList, so areas added to that list in
                // the inner loop become part of this country.
                CountryItemData country = new CountryItemData(countryIndex, countryUnlocked, areaDataList);
                countryItemDataList.Add(country);
                for (int j = 0; j < Define.AREA_PER_COUNTRY_NUM; j++)
                {
                    int areaIndex = j + 1;
                    bool areaUnlocked = countryIndex == 1 && areaIndex == 1;
                    List<BlockItemData> blockDataList = new List<BlockItemData>();
                    List<BarrierItemData> barrierItemDataList = new List<BarrierItemData>();
                    // Prestige starts at 0. The constructor also derives areaIdInWorld and creates
                    // a fresh ground and elevator.
                    AreaItemData item = new AreaItemData(countryIndex, areaIndex, 0, areaUnlocked, blockDataList, barrierItemDataList);
                    SetBarrierItemData(barrierItemDataList, countryIndex, areaIndex);
                    // Every area gets the same block count and starting id, whatever its country
                    // or area index.
                    SetBlockItemData(blockDataList, countryIndex, areaIndex, Define.BLOCK_START_ID, Define.COUNTRY_MAX_BLOCK_NUM_1);
                    areaDataList.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Call order matters: resolve the country, then the area, then parse the elevator strings,
        /// then apply offline time in OnEnterArea. The data must already be filled, either by
        /// SetDefaultValue or by loading.
        /// </summary>
        public void Init()
        {
            m_CurCountryData = GetCountryItemData(curCountryId);
            m_CurAreaData = m_CurCountryData.GetAreaItemData(curAreaId);
            m_CurAreaData.GetElevatorData().Init();
            OnEnterArea();
        }
        
        /// <summary>
        /// Clears the list, then fills it with maxBlockCount locked blocks at level 1 and
        /// consecutive ids. For example, blockStartId 1 and maxBlockCount 3 give blocks 1, 2 and 3.
        /// </summary>
        private void SetBlockItemData(List<BlockItemData> blockItemList, int countryId, int areaId, int blockStartId, int maxBlockCount)
        {
            blockItemList.Clear();
            for (int i = 0; i < maxBlockCount; i++)
            {
                BlockItemData item = new BlockItemData(countryId, areaId, blockStartId + i, 1, false);
                blockItemList.Add(item);
            }
        }

        /// <summary>
        /// Barrier ids run from 1 to Define.BARRIER_PER_AREA_NUM. The wait time and the block a
        /// barrier sits after are read from the barrier config by barrierId alone, so every area
        /// gets the same layout.
        /// </summary>
        private void SetBarrierItemData(List<BarrierItemData> barrierItemList, int countryId, int areaId)
        {
            barrierItemList.Clear();
            for (int i = 0; i < Define.BARRIER_PER_AREA_NUM; i++)
            {
                int barrierId = i + 1;
                int waitTime = TDBarrierConfigTable.GetUnlockWaitTime(barrierId);
                int blockId = TDBarrierConfigTable.GetBlockId(barrierId);
                BarrierItemData item = new BarrierItemData(countryId, areaId, barrierId, waitTime, blockId);
                barrierItemList.Add(item);
            }
        }

        public List<BlockItemData> GetBlockItemList(int countryId = 1, int areaId = 1)
        {
            return GetBlockDataList(countryId, areaId);
        }

        /// <summary>
        /// Searches the cached current area only, not other areas.
        /// </summary>
        public BlockItemData GetBlockItemData(int blockId)
        {
            return m_CurAreaData.GetBlockItemData(blockId);
        }
                
        /// <summary>
        /// Current-area shortcut. It returns 0 when no block there is unlocked.
        /// </summary>
        public int GetMaxUnlockedBlockId()
        {
            return m_CurAreaData.GetMaxUnlockedBlockId();
        }
        
        public double GetTotalCoinIncreaseSpeed()
        {
            return m_CurAreaData.GetTotalCoinIncreaseSpeed();
        }

        /// <summary>
        /// True only for area 1 of country 1.
        /// </summary>
        public bool IsFirstArea()
        {
            return curAreaId == 1 && curCountryId == 1;
        }

        /// <summary>
        /// Adds delta and caps the result at Define.MONSTER_MAX_LEVEL. There is no lower bound, so
        /// a negative delta can push the level below its start.
        /// </summary>
        public void OnMonsterLevelUp(int delta)
        {
            m_CurCountryData.monsterLevel += delta;
            m_CurCountryData.monsterLevel = Mathf.Min(m_CurCountryData.monsterLevel, Define.MONSTER_MAX_LEVEL);
            SetDataDirty();
        }
        
        /// <summary>
        /// Adds earned money to the current country's counter and checks it against the threshold
        /// the monster weight config gives for the current level. At most one level is gained per
        /// call.
        /// </summary>
        public void AddGetMoney(double delta)
        {
            m_CurCountryData.totalGetMoney += delta;

            var curWeightData = TDMonsterWeightConfigTable.GetData(m_CurCountryData.monsterLevel);

            // For example, with a limit of 1000, a total of 900 and a delta of 250, the total is
            // 1150 and passes. The level rises by one and the total resets to 0, dropping the
            // extra 150. At the max level, money keeps adding up without reset.
            if (curWeightData.GetLevelLimit() <= m_CurCountryData.totalGetMoney && m_CurCountryData.monsterLevel < Define.MONSTER_MAX_LEVEL)
            {
                OnMonsterLevelUp(1);
                m_CurCountryData.totalGetMoney = 0;
                // The event is sent after the counter reset and the level cap, so listeners read
                // the final level.
                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnMonsterLevelUp);
                Log.i("monster level up " + m_CurCountryData.monsterLevel);
            }

            SetDataDirty();
        }

        #region Inner subclass data

        [Serializable]
        public class CountryItemData
        {
            public int countryId;
            public bool isUnlocked;
            public int monsterLevel;
            public double totalGetMoney;
            public List<AreaItemData> areaItemDataList;

            public CountryItemData()
            {
            }

            public CountryItemData(int countryId, bool isUnlocked, List<AreaItemData> dataList)
            {
                this.countryId = countryId;
                this.isUnlocked = isUnlocked;
                this.areaItemDataList = dataList;
            }

            /// <summary>
            /// GetAreaItemData returns null for an unknown area, and this method then throws a
            /// NullReferenceException.
            /// </summary>
            public List<BlockItemData> GetBlockItemDataList(int areaId)
            {
                AreaItemData areaItem = GetAreaItemData(areaId);
                return areaItem.blockItemDataList;
            }

            /// <summary>
            /// First area whose areaId matches. A miss is logged with both ids and returns null.
            /// </summary>
            public AreaItemData GetAreaItemData(int areaId)
            {
                foreach (var item in areaItemDataList)
                {
                    if (item.areaId == areaId)
                    {
                        return item;
                    }
                }
                Log.e("Area data is null, country id: " + countryId + " areaId : " + areaId);
                return null;
            }
            
            //获取对应ID的块
            public BlockItemData GetBlockItemData(int areaId, int blockId)
            {
                // Looks up the area, then searches that area's block list. An unknown areaId
                // throws on the null area before any block search.
                AreaItemData areaItem = GetAreaItemData(areaId);
                return areaItem.GetBlockItemData(blockId);
            }
        }

        [Serializable]
        public class AreaItemData
        {
            public int countryId;
            public int areaId;
            public int prestigeLevel;
            public bool isUnlocked;
            public int areaIdInWorld;
            public List<BlockItemData> blockItemDataList;
            public List<BarrierItemData> barrierItemDataList;
            public GroundItemData groundData;
            public ElevatorItemData elevatorData;


            /// <summary>
            /// Exit time as a string of whole seconds counted from 1970-01-01. An empty string
            /// means no exit has been recorded yet.
            /// </summary>
            public string lastExitTime = string.Empty;
            
            public AreaItemData()
            {
            }

            /// <summary>
            /// Stores the passed lists by reference, so later changes to them made by the caller
            /// show up here. areaIdInWorld is set only in this constructor.
            /// </summary>
            public AreaItemData(int countryId, int areaId, int prestigeLevel, bool isUnlocked, List<BlockItemData> dataList, List<BarrierItemData> barrierItemDataList)
            {
                this.countryId = countryId;
                this.areaId = areaId;
                this.prestigeLevel = prestigeLevel;
                this.isUnlocked = isUnlocked;
                this.blockItemDataList = dataList;
                this.barrierItemDataList = barrierItemDataList;
                // For example, country 2, area 3 gives 203.
                areaIdInWorld = countryId * 100 + areaId;
                groundData = new GroundItemData();
                elevatorData = new ElevatorItemData();
            }

            public ElevatorItemData GetElevatorData()
            {
                return elevatorData;
            }

            public BlockItemData GetBlockItemData(int blockId)
            {
                foreach (var item in blockItemDataList)
                {
                    if (item.blockId == blockId)
                    {
                        return item;
                    }
                }

                Log.e("Block item data is null, country id: " + countryId + " areaId : " + areaId + " block id is: " + blockId);
                return null;
            }

            /// <summary>
            /// Highest id among unlocked blocks. It starts from 0, so an area with no unlocked
            /// block returns 0. For example, unlocked ids 1, 2 and 4 return 4.
            /// </summary>
            public int GetMaxUnlockedBlockId()
            {
                int maxBlockId = 0;
                foreach (var item in blockItemDataList)
                {
                    if (item.isUnlocked && item.blockId > maxBlockId)
                    {
                        maxBlockId = item.blockId;
                    }
                }
                return maxBlockId;
            }

            /// <summary>
            /// Sums per-second income over unlocked blocks. Each GetIncomePerSec call refreshes
            /// that block's cached income and rate from config.
            /// </summary>
            public double GetTotalCoinIncreaseSpeed()
            {
                double deltaSpeed = 0;
                foreach (var item in blockItemDataList)
                {
                    if (item.isUnlocked)
                    {
                        deltaSpeed += item.GetIncomePerSec();
                    }
                }
                return deltaSpeed;
            }

            /// <summary>
            /// Locked blocks are skipped, so their cached upgrade cost stays at whatever it held
            /// before.
            /// </summary>
            public void RefreshAllBlockItemUpgradeCost()
            {
                foreach (var item in blockItemDataList)
                {
                    if (item.isUnlocked)
                    {
                        item.RefreshUpgradeCost();
                    }
                }
            }

            /// <summary>
            /// Areas 1 and 2 always report true without a lookup. Any later area asks the world
            /// singleton whether the area before it in the same country is unlocked, so area 3
            /// checks area 2.
            /// </summary>
            public bool IsLastAreaUnlocked()
            {
                if (areaId <= 2)
                {
                    return true;
                }

                return TSingleton<GameDataMgr>.S.GetWorldData().GetCountryItemData(countryId).GetAreaItemData(areaId - 1).isUnlocked;
            }

            public double GetUnlockCost()
            {
                return TDAreaFactorConfigTable.GetUnlockCost(countryId, areaId);
            }

            /// <summary>
            /// Areas hold no reference to their WorldData, so they mark it dirty through the
            /// GameDataMgr singleton. The other item classes do the same.
            /// </summary>
            public void OnAreaUnlocked()
            {
                this.isUnlocked = true;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }


            /// <summary>
            /// Returns seconds elapsed since lastExitTime, or -1 when no exit time is stored.
            /// </summary>
            public double GetOfflineTime()
            {
                var offlineTime = -1d;
                var timeStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                var endTimeStamp = GameExtensions.GetTimeStamp();

                if (!string.IsNullOrEmpty(lastExitTime)) 
                {
                    long exitSeconds;
                    // If the string is not a whole number, TryParse sets exitSeconds to 0. The
                    // exit date then falls on the 1970 start date.
                    long.TryParse(lastExitTime, out exitSeconds);
                    // For example, a stored "100" gives 1970-01-01 00:01:40, and the result is the
                    // current time minus that date.
                    var lastExitDate = timeStart.AddSeconds(exitSeconds);
                    offlineTime = (DateTime.Now - lastExitDate).TotalSeconds;
                }

                return offlineTime;
            }

            public void OnExit()
            {
                lastExitTime = GameExtensions.GetTimeStamp();
            }

            /// <summary>
            /// Returns the first not-yet-passed barrier placed after blockId. null is an ordinary
            /// answer here and is not logged.
            /// </summary>
            public BarrierItemData GetBarrierAfterThisBlock(int blockId)
            {
                foreach (var item in barrierItemDataList)
                {
                    if (item.positionBlockId == blockId && !item.isPassed)
                    {
                        return item;
                    }
                }

                return null;
            }


            /// <summary>
            /// Searches by barrierId. Unlike the method above, a miss is logged as an error.
            /// </summary>
            public BarrierItemData GetBarrierItemData(int barrierId)
            {
                foreach (var item in barrierItemDataList)
                {
                    if (item.barrierId == barrierId)
                    {
                        return item;
                    }
                }

                Log.e("Barrier item data is null, country id: " + countryId + " areaId : " + areaId + " barrier id is: " + barrierId);
                return null;
            }
        }

        [Serializable]
        public class GroundItemData
        {
            /// <summary>
            /// Starts at level 1, and AddLevel keeps it between 1 and Define.GROUND_MAX_LEVEL.
            /// </summary>
            public int level = 1;

            public GroundItemData()
            {

            }

            /// <summary>
            /// Adds delta, then clamps. For example, level 1 with delta -3 stays at 1.
            /// </summary>
            public void AddLevel(int delta)
            {
                level += delta;
                level = Mathf.Clamp(level, 1, Define.GROUND_MAX_LEVEL);
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }
        }
    
        [Serializable]
        public class ElevatorItemData
        {
            public int level = 1;
            public int state;
            public int currentFloorIndex;
            public string foodInElevator;
            public string foodStashed;

            /// <summary>
            /// These doubles are filled only by Init and the setters, so they read 0 until Init has
            /// parsed the strings.
            /// </summary>
            private double m_FoodInElevator;
            private double m_FoodStashed;

            public ElevatorItemData()
            {
                level = 1;
                state = 0;
                currentFloorIndex = 0;
                foodInElevator = "0";
                foodStashed = "0";
            }

            /// <summary>
            /// Parses both stored strings back into the doubles. double.Parse throws if a string is
            /// not a number.
            /// </summary>
            public void Init()
            {
                m_FoodStashed = double.Parse(foodStashed);
                m_FoodInElevator = double.Parse(foodInElevator);
            }

            public int GetLevel()
            {
                return level;
            }

            /// <summary>
            /// Sets the level directly, without a cap or an event. LevelUp is the path that raises
            /// OnElevatorLevelUp.
            /// </summary>
            public void SetLevel(int level)
            {
                this.level = level;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }

            public int GetCurrentFloorIndex()
            {
                return currentFloorIndex;
            }

            public void SetCurrentFloorIndex(int value)
            {
                currentFloorIndex = value;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }

            public int GetState()
            {
                return state;
            }

            public void SetState(int value)
            {
                state = value;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }

            public double GetFoodInElevator()
            {
                return m_FoodInElevator;
            }

            /// <summary>
            /// Negative values become 0 before the string copy is written. Unlike SetFoodStashed,
            /// this setter sends no event.
            /// </summary>
            public void SetFoodInElevator(double value)
            {
                m_FoodInElevator = value;
                if (m_FoodInElevator < 0)
                {
                    m_FoodInElevator = 0;
                }
                foodInElevator = m_FoodInElevator.ToString();
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }


            public double GetFoodStashed()
            {
                return m_FoodStashed;
            }

            /// <summary>
            /// Clamps negatives to 0, stores the text form for saving, marks the world dirty, then
            /// announces the change with OnElevatorFoodChanged.
            /// </summary>
            public void SetFoodStashed(double value)
            {
                m_FoodStashed = value;
                if(m_FoodStashed < 0)
                {
                    m_FoodStashed = 0;
                }
                foodStashed = m_FoodStashed.ToString();
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();

                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnElevatorFoodChanged);
            }

            /// <summary>
            /// Clamps here, then passes the value to SetFoodStashed, which saves it and sends the
            /// event. For example, 5 stashed with a delta of -8 gives -3, which becomes 0 and is
            /// saved as "0".
            /// </summary>
            public void AddFoodStashed(double delta)
            {
                m_FoodStashed = m_FoodStashed +delta;
                if (m_FoodStashed < 0)
                {
                    m_FoodStashed = 0;
                }
                SetFoodStashed(m_FoodStashed);
            }

            /// <summary>
            /// Adds delta with no upper bound, then marks the world dirty and sends
            /// OnElevatorLevelUp.
            /// </summary>
            public void LevelUp(int delta)
            {
                level += delta;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnElevatorLevelUp);
            }
        }

        [Serializable]
        public class BarrierItemData
        {
            public int countryId;
            public int areaId;
            public int barrierId;
            public bool isUnlocked;
            public bool isWaitDone;
            public bool isPassed;

            public int waitTime;
            public int positionBlockId;

            public BarrierItemData()
            {
            }

            public BarrierItemData(int countryId, int areaId, int barrierId, int waitTime, int positionBlockId)
            {
                this.countryId = countryId;
                this.areaId = areaId;
                this.barrierId = barrierId;
                this.isUnlocked = false;
                this.isPassed = false;
                this.isWaitDone = false;
                this.waitTime = waitTime;
                this.positionBlockId = positionBlockId;
            }

            /// <summary>
            /// Lowers the remaining wait and reports whether it has ended. For example, a wait of
            /// 100 minus 30 leaves 70 and returns false. A further 80 gives -10, which is clamped
            /// to 0, sets isWaitDone and returns true. Later calls on a finished barrier keep
            /// returning true.
            /// </summary>
            public bool SubWaitTime(int deltaWaitTime)
            {
                waitTime -= deltaWaitTime;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();

                if (waitTime <= 0)
                {
                    waitTime = 0;
                    this.isWaitDone = true;
                    TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
                    return true;
                }

                return false;
            }

            public void OnUnlocked()
            {
                this.isUnlocked = true;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }

            public void OnPassed()
            {
                this.isPassed = true;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }
        }
        
        [Serializable]
        public class BlockItemData
        {
            public int countryId;
            public int areaId;

            public int blockId;
            public int level;
            public bool isUnlocked;
            public int bossId;
            public string foodCount;
            /// <summary>
            /// Set only by the full constructor. GetBlockIdInWorld recomputes the same value from
            /// the ids instead of reading this field.
            /// </summary>
            public int blockIdInWorld;

            private double m_CurFoodNum;
            /// <summary>
            /// -1 marks a value not computed yet. The public getters refresh these caches before
            /// returning them.
            /// </summary>
            private double m_CurUpgradeCost = -1;
            private double m_CurIncome = -1;
            private double m_IncomePerSec =-1;

            public BlockItemData()
            {
            }

            public BlockItemData(int countryId, int areaId, int blockId, int upgradeLevel, bool isUnlocked)
            {
                this.countryId = countryId;
                this.areaId = areaId;
                this.blockId = blockId;
                this.level = upgradeLevel;
                this.isUnlocked = isUnlocked;
                // For example, country 1, area 2, block 5 gives 1205.
                this.blockIdInWorld = countryId*1000+ areaId* 100 + blockId;
            }

            public double GetIncome()
            {
                RefreshCurIncome(level);
                return m_CurIncome;
            }

            /// <summary>
            /// Returns the config income for the level passed in, and also overwrites the cached
            /// current income with it.
            /// </summary>
            public double GetIncome(int level)
            {
                m_CurIncome = TDKitchenConfigTable.GetFoodValue(blockId, level);
                return m_CurIncome;
            }

            // 刷新当前收入
            private void RefreshCurIncome(int level)
            {
                // Uses the level passed in, which OnBlockUpgraded supplies after its cap.
                m_CurIncome = TDKitchenConfigTable.GetFoodValue(blockId, level);
            }

            public double GetUpgradeCost()
            {
                RefreshUpgradeCost();
                return m_CurUpgradeCost;
            }

            public void RefreshUpgradeCost()
            {
                // The cost to reach the next level, which is level + 1, not the current one.
                m_CurUpgradeCost = TDKitchenConfigTable.GetCost(blockId,level+1);
            }

            public void OnBlockUnlocked()
            {
                this.isUnlocked = true;
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();

                
            }
            
            /// <summary>
            /// Adds rate, caps at Define.BLOCK_UPGRADE_LEVEL_MAX, then refreshes income, upgrade
            /// cost and per-second rate before the event, so listeners read the new values.
            /// </summary>
            public void OnBlockUpgraded(int rate)
            {
                level+= rate;
                level = Mathf.Min(level, Define.BLOCK_UPGRADE_LEVEL_MAX);
                
                // 刷新成本
                RefreshCurIncome(level);
                // The per-second refresh comes after the income refresh. It calls GetIncome, which
                // reloads income for the new level anyway.
                RefreshUpgradeCost();
                RefreshIncomPerSec();
                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnBlockUpgraded, this);
                
                //新手引导1-1升到5级时提示引导
                if (this.countryId == 1 && this.areaId == 1 && this.blockId == 1 && this.level >= 5)
                {
                    // This fires on every upgrade once block 1 of area 1-1 is at level 5 or above,
                    // not only the first time. For example, going from level 3 with a rate of 2
                    // reaches 5 and sends it.
                    TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnBlock1Level5Reached);
                }
                    
                TSingleton<GameDataMgr>.S.GetWorldData().SetDataDirty();
            }

            public double GetIncomePerSec()
            {
                RefreshIncomPerSec();
                return m_IncomePerSec;
            }
            
            private void RefreshIncomPerSec()
            {
                // Workers × income ÷ cook time. For example, 3 workers, an income of 20 and a cook
                // time of 4 give 15 per second.
                m_IncomePerSec = GetWorkerCount() * GetIncome()/Define.EFFICIENCY_COOK_TIME;
            }

            public int GetWorkerCount()
            {
                return GetWorkerCount(level);
            }

            public int GetWorkerCount(int level)
            {
                return TDKitchenConfigTable.GetCrewCount(blockId, level);
            }

            /// <summary>
            /// Extra workers gained by the next level. For example, 4 crew at this level and 6 at
            /// the next return 2.
            /// </summary>
            public int GetWorkerUpgradeDeltaCount()
            {
                var curCount = GetWorkerCount(level);
                var delta = GetWorkerCount(level + 1) - curCount;
                return delta;
            }

            public float GetMoveSpeed(int level)
            {
                return TDKitchenConfigTable.GetMoveSpeed(blockId, level);
            }

            /// <summary>
            /// Same formula as blockIdInWorld, so it also works for blocks built by the
            /// parameterless constructor.
            /// </summary>
            public int GetBlockIdInWorld()
            {
                return 1000 * countryId + 100 * areaId + blockId;
            }

            public string GetFoodImageName()
            {
                return TDBlockInfoConfigTable.GetFoodImageName(GetBlockIdInWorld());
            }

            public string GetChefAnimationName()
            {
                return TDBlockInfoConfigTable.GetChefAnimationName(GetBlockIdInWorld());
            }

            /// <summary>
            /// The current food count is kept only in this private field. Each change sends
            /// OnBlockFoodChanged with this block.
            /// </summary>
            public void SetCurFoodNum(double count)
            {
                this.m_CurFoodNum = count;
                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnBlockFoodChanged, this);
            }

            public double GetCurFoodNum()
            {
                return m_CurFoodNum;
            }

            public float GetLoadTime()
            {
                return TDKitchenConfigTable.GetLoadTime(blockId, level);
            }
            
            public bool IsLevelMax()
            {
                return level >= Define.BLOCK_UPGRADE_LEVEL_MAX;
            }

            /// <summary>
            /// Refreshes the upgrade cost, then compares it with the player's coins. Equal amounts
            /// count as affordable.
            /// </summary>
            public bool IsUpgradeEnable()
            {
                bool enable = GetUpgradeCost() <= TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum();
                return enable;
            }

            /// <summary>
            /// Unlocking is priced as the config cost at level 1.
            /// </summary>
            public double GetUnlockCoinCost()
            {
                return TDKitchenConfigTable.GetCost(blockId, 1);
            }

            /// <summary>
            /// Converts the coin price into a diamond price. It divides by the current area's total
            /// income rate, then by Define.DIAMOND_TO_SECOND, truncates to int and clamps to the
            /// range 10 to 8000.
            /// </summary>
            public int GetUnlockDiamondCost()
            {
                var coinCost = GetUnlockCoinCost();

                var totalCoinIncreaseSpeed = TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed();
                // A rate of zero or less is treated as 1, which avoids dividing by zero before any
                // block earns.
                if (totalCoinIncreaseSpeed <= 0)
                {
                    totalCoinIncreaseSpeed = 1;
                }
                // For example, a cost of 12000, a rate of 20 and a DIAMOND_TO_SECOND of 30 give
                // 600 seconds, then 20 diamonds. Small results are raised to 10.
                var timeCost = (int)(coinCost / totalCoinIncreaseSpeed / Define.DIAMOND_TO_SECOND);
                var finalCost = Mathf.Max(10, timeCost);
                finalCost = Mathf.Min(finalCost, 8000);
                return finalCost;
            }

            /// <summary>
            /// Affordable when the level 1 coin cost is at most the player's coin count.
            /// </summary>
            public bool IsUnlockByCoinEnable()
            {
                var cost = GetUnlockCoinCost();
                bool enable = cost <= TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum();
                return enable;
            }

            /// <summary>
            /// Uses the diamond price above, so the result moves with the current area's income
            /// rate.
            /// </summary>
            public bool IsUnlockByDiamondEnable()
            {
                var cost = GetUnlockDiamondCost();
                bool enable = cost <= TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetDiamondNum();
                return enable;
            }
        }

        #endregion
    }
}
