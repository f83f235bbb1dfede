/*
 * Loads elevator levels keyed by level. Each row holds cost, max load, move speed and load time as
 * text, plus a huge-upgrade flag. Parse fills each TDElevatorConfig through ReadRow and files it
 * with OnAddRow. Reset then converts the numeric text into cached double and float values, and
 * CompleteRowAdd copies huge-upgrade rows into a second dictionary. The Get* accessors return
 * those caches, so they read 0 until Reset has run. GetLevelUpCost and GetBigUpgradeConfig answer
 * level queries from these collections after Parse or Reload.
 */
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// Text columns are parsed once in Reset and then read back through the cached getters.
    /// </summary>
    public class TDElevatorConfig
    {
        //Key
        private EInt m_Level = 0;
        private string m_Cost = null;
        private string m_MaxLoad = null;
        private string m_MoveSpeed = null;
        private bool m_IsHugeUpgrade = false;
        private string m_LoadTime = null;
        /// <summary>
        /// Set from MaxLoad by Reset; it reads 0 before that.
        /// </summary>
        double m_MaxLoadCache;
        public double GetMaxLoad()
        {
            return m_MaxLoadCache;
        }
        double m_LevelUpCostCache;
        public double GetLevelUpCost()
        {
            return m_LevelUpCostCache;
        }
        float m_LoadTimeCache;
        public float GetLoadTime()
        {
            return m_LoadTimeCache;
        }
        float m_MoveSpeedCache;
        public float GetMoveSpeed()
        {
            return m_MoveSpeedCache;
        }
        public TDElevatorConfig()
        {
            
        }
        /// <summary>
        /// Converts the four numeric text columns with invariant culture, so "0.5" parses as 0.5
        /// under any device locale. If a row lacks one of these columns, null reaches double.Parse
        /// or float.Parse. That throws ArgumentNullException, which ends the whole Parse.
        /// </summary>
        public void Reset()
        {
            m_MaxLoadCache = double.Parse(maxLoad, CultureInfo.InvariantCulture);
            m_LevelUpCostCache = double.Parse(cost, CultureInfo.InvariantCulture);
            m_LoadTimeCache = float.Parse(loadTime, CultureInfo.InvariantCulture);
            m_MoveSpeedCache = float.Parse(moveSpeed, CultureInfo.InvariantCulture);
        }
        public int level { get { return m_Level; } }
        public string cost { get { return m_Cost; } }
        public string maxLoad { get { return m_MaxLoad; } }
        public string moveSpeed { get { return m_MoveSpeed; } }
        public bool isHugeUpgrade { get { return m_IsHugeUpgrade; } }
        public string loadTime { get { return m_LoadTime; } }

        /// <summary>
        /// Slot 4 is read with ReadBool. The other slots are read as int or string, matching each
        /// field's declared type.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_Level = dataR.ReadInt(); break;
                    case 1: m_Cost = dataR.ReadString(); break;
                    case 2: m_MaxLoad = dataR.ReadString(); break;
                    case 3: m_MoveSpeed = dataR.ReadString(); break;
                    case 4: m_IsHugeUpgrade = dataR.ReadBool(); break;
                    case 5: m_LoadTime = dataR.ReadString(); break;
                    default: break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(6);
            fieldIndex.Add("Level", 0);
            fieldIndex.Add("Cost", 1);
            fieldIndex.Add("MaxLoad", 2);
            fieldIndex.Add("MoveSpeed", 3);
            fieldIndex.Add("IsHugeUpgrade", 4);
            fieldIndex.Add("LoadTime", 5);
            return fieldIndex;
        }
    }
	    
	public static class TDElevatorConfigTable
	{
        /// <summary>
        /// Holds huge-upgrade rows only, keyed by level. CompleteRowAdd fills it in row order.
        /// </summary>
        static Dictionary<int, TDElevatorConfig> m_BigUpgradeTable = new Dictionary<int, TDElevatorConfig>();
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "ElevatorConfig");
        private static Dictionary<int, TDElevatorConfig> m_DataCache = new Dictionary<int, TDElevatorConfig>();
        private static List<TDElevatorConfig> m_DataList = new List<TDElevatorConfig>();

        /// <summary>
        /// Runs after Reset for every row, including rows that OnAddRow dropped as duplicates.
        /// Dictionary.Add throws ArgumentException if two huge-upgrade rows share a level.
        /// </summary>
        private static void CompleteRowAdd(TDElevatorConfig tdData)
        {
            if(tdData.isHugeUpgrade)
            {
                m_BigUpgradeTable.Add(tdData.level, tdData);
            }
		}
		
        /// <summary>
        /// Returns the first huge-upgrade row, in the dictionary's key enumeration order, whose
        /// level is at or above the given one. Example: with keys enumerated as 10, 25, 50, level
        /// 12 returns the level 25 row and level 25 returns that same row. Level 60 returns null.
        /// That first match is the nearest huge-upgrade level only when the rows were listed by
        /// ascending level.
        /// </summary>
        public static TDElevatorConfig GetBigUpgradeConfig(int level)
        {
            foreach (var bigLevel in m_BigUpgradeTable.Keys)
            {
                if(level <= bigLevel)
                {
                    return m_BigUpgradeTable[bigLevel];
                }
            }
            return null;
        }
	    
        /// <summary>
        /// Clamps only the upper end, to the row count: with 30 levels, a request for 35 reads
        /// level 30's cost. This assumes levels run 1..N without gaps. A level with no row, such as
        /// 0, makes GetData return null, and this method then throws.
        /// </summary>
        public static double GetLevelUpCost(int level)
        {
            level = Mathf.Min(GetMaxLevel(), level);
            return GetData(level).GetLevelUpCost();
        }
	    
        /// <summary>
        /// Uses the number of stored rows as the top level.
        /// </summary>
        public static int GetMaxLevel()
        {
            return dataList.Count;
        }
	    

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }
		
        /// <summary>
        /// Also clears m_BigUpgradeTable. Without that, a reload would keep stale huge-upgrade
        /// entries and Add would throw on levels already present.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            m_BigUpgradeTable.Clear();
            
            DataStreamReader dataSR = new DataStreamReader(fileData);
            int rowCount = dataSR.GetRowCount();
            int[] filedIndex = dataSR.GetFieldIndex(TDElevatorConfig.GetFieldHeadIndex());

            for (int i = 0; i < rowCount; i++)
            {
                TDElevatorConfig memberInstance = new TDElevatorConfig();
                memberInstance.ReadRow(dataSR, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDElevatorConfig"));
        }
	    
        /// <summary>
        /// A later row with a level already in use is logged and left out of both m_DataCache and
        /// m_DataList.
        /// </summary>
        private static void OnAddRow(TDElevatorConfig memberInstance)
        {
            int key = memberInstance.level;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDElevatorConfigTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
		
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDElevatorConfig> dataList
        {
            get { return m_DataList; }
        }
        public static TDElevatorConfig GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDElevatorConfig", key));
            return null;
        }
	}
}
