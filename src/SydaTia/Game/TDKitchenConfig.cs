/*
 * Loads kitchen upgrade rows, one per block and level, and looks them up by a combined ID computed
 * from the two. Parse reads each TDKitchenConfig through ReadRow and files it by its ID column
 * with OnAddRow. It then calls Reset to turn the cost, food value, move speed and load time text
 * into cached numbers. The Get* helpers convert a block and level into that ID with GetDataId and
 * read the cached values. The ID column in the data must therefore follow the same formula. A pair
 * with no row makes the helpers throw NullReferenceException after GetData's warning.
 */
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// One kitchen upgrade step. Columns missing from the data leave their fields at 0, false or
    /// null.
    /// </summary>
    public class TDKitchenConfig
    {
        //Key
        private EInt m_ID = 0;
        private string m_BlockID = null;
        private EInt m_Level = 0;
        private string m_Cost = null;
        private string m_FoodValue = null;
        private string m_MoveSpeed = null;
        private bool m_IsHugeUpgrade = false;
        private string m_LoadTime = null;
        private EInt m_CrewCount = 0;
        double m_CostCache;
        public double GetCost()
        {
            return m_CostCache;
        }
        double m_FoodValueCache;
        public double GetFoodValue()
        {
            return m_FoodValueCache;
        }
        float m_MoveSpeedCache;
        public float GetMoveSpeed()
        {
            return m_MoveSpeedCache;
        }
        /// <summary>
        /// A whole-number load time; the table's GetLoadTime widens it to float.
        /// </summary>
        int m_LoadTimeCache;
        public int GetLoadTime()
        {
            return m_LoadTimeCache;
        }
        public TDKitchenConfig()
        {
            
        }
        /// <summary>
        /// Cost, FoodValue and MoveSpeed parse with invariant culture, so "2.5" reads as 2.5 under
        /// any locale. LoadTime uses int.Parse with the current culture and must be a plain
        /// integer: "2.5" throws FormatException. If any of the four columns is null, its parse
        /// throws ArgumentNullException and aborts Parse.
        /// </summary>
        public void Reset()
        {
            m_CostCache = double.Parse(cost, CultureInfo.InvariantCulture);
            m_FoodValueCache = double.Parse(foodValue, CultureInfo.InvariantCulture);
            m_MoveSpeedCache = float.Parse(moveSpeed, CultureInfo.InvariantCulture);
            m_LoadTimeCache = int.Parse(loadTime);
        }
        public int iD { get { return m_ID; } }
        public string blockID { get { return m_BlockID; } }
        public int level { get { return m_Level; } }
        public string cost { get { return m_Cost; } }
        public string foodValue { get { return m_FoodValue; } }
        public string moveSpeed { get { return m_MoveSpeed; } }
        public bool isHugeUpgrade { get { return m_IsHugeUpgrade; } }
        public string loadTime { get { return m_LoadTime; } }
        public int crewCount { get { return m_CrewCount; } }

        /// <summary>
        /// Routes each cell to a slot via filedIndex. IsHugeUpgrade is read as a bool, and slot
        /// values outside 0–8 are skipped.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_ID = dataR.ReadInt(); break;
                    case 1: m_BlockID = dataR.ReadString(); break;
                    case 2: m_Level = dataR.ReadInt(); break;
                    case 3: m_Cost = dataR.ReadString(); break;
                    case 4: m_FoodValue = dataR.ReadString(); break;
                    case 5: m_MoveSpeed = dataR.ReadString(); break;
                    case 6: m_IsHugeUpgrade = dataR.ReadBool(); break;
                    case 7: m_LoadTime = dataR.ReadString(); break;
                    case 8: m_CrewCount = dataR.ReadInt(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Nine header names, whose slot numbers must match the case labels in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(9);
            fieldIndex.Add("ID", 0);
            fieldIndex.Add("BlockID", 1);
            fieldIndex.Add("Level", 2);
            fieldIndex.Add("Cost", 3);
            fieldIndex.Add("FoodValue", 4);
            fieldIndex.Add("MoveSpeed", 5);
            fieldIndex.Add("IsHugeUpgrade", 6);
            fieldIndex.Add("LoadTime", 7);
            fieldIndex.Add("CrewCount", 8);
            return fieldIndex;
        }
    }
	    
	public static class TDKitchenConfigTable
	{
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "KitchenConfig");
        /// <summary>
        /// Keyed by the ID column, not by block or level. Lookups work only if each row's ID equals
        /// GetDataId(block, level).
        /// </summary>
        private static Dictionary<int, TDKitchenConfig> m_DataCache = new Dictionary<int, TDKitchenConfig>();
        private static List<TDKitchenConfig> m_DataList = new List<TDKitchenConfig>();

        private static void CompleteRowAdd(TDKitchenConfig tdData)
        {
        }
		
        /// <summary>
        /// Each helper below recomputes the ID and goes through GetData; none of them checks for a
        /// missing row.
        /// </summary>
        public static double GetCost(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).GetCost();
        }
	    
        public static double GetFoodValue(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).GetFoodValue();
        }
	    
        public static float GetMoveSpeed(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).GetMoveSpeed();
        }
	    
        public static bool IsHugeUpdate(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).isHugeUpgrade;
        }
	    
        /// <summary>
        /// Returns the integer load time widened to float.
        /// </summary>
        public static float GetLoadTime(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).GetLoadTime();
        }
	    
        public static int GetCrewCount(int blockId, int level)
        {
            var id = GetDataId(blockId, level);
            return GetData(id).crewCount;
        }
	    
        /// <summary>
        /// Packs block and level into one ID, giving each block its own run of
        /// Define.BLOCK_UPGRADE_LEVEL_MAX IDs. Writing that maximum as M, block 1 level 1 is 1, and
        /// block 3 level 5 is 2M + 5. Levels must stay within 1..M. For example, level 0 of block 3
        /// gives 2M, the same ID as block 2 level M.
        /// </summary>
        public static int GetDataId(int blockId, int level)
        {
            return (blockId - 1) * Define.BLOCK_UPGRADE_LEVEL_MAX + level;
        }
	    

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }
		
        /// <summary>
        /// Clears both collections before reading. OnAddRow files each row before Reset parses its
        /// text, and Reset still runs for rows rejected as duplicates.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            
            DataStreamReader dataSR = new DataStreamReader(fileData);
            int rowCount = dataSR.GetRowCount();
            int[] filedIndex = dataSR.GetFieldIndex(TDKitchenConfig.GetFieldHeadIndex());

            for (int i = 0; i < rowCount; i++)
            {
                TDKitchenConfig memberInstance = new TDKitchenConfig();
                memberInstance.ReadRow(dataSR, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDKitchenConfig"));
        }
	    
        /// <summary>
        /// Keeps the first row for each ID and logs any repeat as an error.
        /// </summary>
        private static void OnAddRow(TDKitchenConfig memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDKitchenConfigTable Id already exists {0}", key));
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
        public static List<TDKitchenConfig> dataList
        {
            get { return m_DataList; }
        }
        /// <summary>
        /// Returns null with a warning when no row has this ID.
        /// </summary>
        public static TDKitchenConfig GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDKitchenConfig", key));
            return null;
        }
	}
}
