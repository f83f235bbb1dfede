/*
 * Loads the barrier table from a byte buffer into TDBarrierConfig rows keyed by barrier ID, and
 * answers lookups for one barrier at a time. Parse builds a DataStreamReader and maps header names
 * to field slots with GetFieldHeadIndex. Each new row fills itself through ReadRow, then OnAddRow
 * files it into the static dictionary and list that the table shares. The Get* helpers all go
 * through GetData, so they only work after Parse or Reload has run. For an unknown ID, GetData
 * logs a warning and returns null, and the helper then throws NullReferenceException.
 */
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// One row of the barrier table. ReadRow only assigns the columns it finds, so a column absent
    /// from the data leaves its field at 0 or null.
    /// </summary>
    public class TDBarrierConfig
    {
        //Key
        private EInt m_BarrierID = 0;
        private EInt m_BarrierPosition = 0;
        /// <summary>
        /// Kept as text and converted on each call by TDBarrierConfigTable.GetUnlockCost, so it
        /// must hold a number written in invariant-culture form.
        /// </summary>
        private string m_BarrierCost = null;
        private EInt m_BarrierTime = 0;
        private EInt m_AdTimeDiscount = 0;
        private EInt m_AdLimit = 0;
        public TDBarrierConfig()
        {
            
        }
        /// <summary>
        /// Parse calls this once per row, after the row is filed. This row type derives no cached
        /// values, so the body is empty.
        /// </summary>
        public void Reset()
        {
                    }
        public int barrierID { get { return m_BarrierID; } }
        public int barrierPosition { get { return m_BarrierPosition; } }
        public string barrierCost { get { return m_BarrierCost; } }
        public int barrierTime { get { return m_BarrierTime; } }
        public int adTimeDiscount { get { return m_AdTimeDiscount; } }
        public int adLimit { get { return m_AdLimit; } }

        /// <summary>
        /// Reads cells until MoreFieldOnRow returns -1 at the end of the row. Each cell's field
        /// number indexes filedIndex, and the value found there picks the slot (0–5). Any other
        /// slot value falls to default and no field is assigned.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_BarrierID = dataR.ReadInt(); break;
                    case 1: m_BarrierPosition = dataR.ReadInt(); break;
                    case 2: m_BarrierCost = dataR.ReadString(); break;
                    case 3: m_BarrierTime = dataR.ReadInt(); break;
                    case 4: m_AdTimeDiscount = dataR.ReadInt(); break;
                    case 5: m_AdLimit = dataR.ReadInt(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Header names mapped to slot numbers; Parse passes this map to GetFieldIndex. The numbers
        /// must match the case labels in ReadRow, so adding a column means editing both.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(6);
            fieldIndex.Add("BarrierID", 0);
            fieldIndex.Add("BarrierPosition", 1);
            fieldIndex.Add("BarrierCost", 2);
            fieldIndex.Add("BarrierTime", 3);
            fieldIndex.Add("AdTimeDiscount", 4);
            fieldIndex.Add("AdLimit", 5);
            return fieldIndex;
        }
    }
	    
	public static class TDBarrierConfigTable
	{
        /// <summary>
        /// Pairs the Parse callback with the table name "BarrierConfig"; metaData exposes this
        /// pair.
        /// </summary>
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "BarrierConfig");
        /// <summary>
        /// Lookup by barrier ID. It holds the same row objects as m_DataList, and for a repeated ID
        /// only the first row is kept in either collection.
        /// </summary>
        private static Dictionary<int, TDBarrierConfig> m_DataCache = new Dictionary<int, TDBarrierConfig>();
        private static List<TDBarrierConfig> m_DataList = new List<TDBarrierConfig>();

        private static void CompleteRowAdd(TDBarrierConfig tdData)
        {
        }
		
        public static int GetBlockId(int barrierId)
        {
            // Returns the barrierPosition column, which callers use as a block ID.
            return GetData(barrierId).barrierPosition;
        }
	    
        public static double GetUnlockCost(int barrierId)
        {
            // Parses the cost text on every call with invariant culture, so "1500.5" reads as
            // 1500.5 under any device locale. Text that is not a number throws FormatException.
            return double.Parse(GetData(barrierId).barrierCost, CultureInfo.InvariantCulture);
        }
	    
        public static int GetUnlockWaitTime(int barrierId)
        {
            return GetData(barrierId).barrierTime;
        }
	    
        public static int GetADDiscountTime(int barrierId)
        {
            return GetData(barrierId).adTimeDiscount;
        }
	    
        public static int GetADLimit(int barrierId)
        {
            return GetData(barrierId).adLimit;
        }
	    

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }
		
        /// <summary>
        /// Clears both collections first, so a reload replaces the rows rather than appending. Each
        /// row then goes through ReadRow, OnAddRow, Reset and CompleteRowAdd in that order. Reset
        /// and CompleteRowAdd still run on a row that OnAddRow rejected.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            
            DataStreamReader dataSR = new DataStreamReader(fileData);
            int rowCount = dataSR.GetRowCount();
            int[] filedIndex = dataSR.GetFieldIndex(TDBarrierConfig.GetFieldHeadIndex());

            for (int i = 0; i < rowCount; i++)
            {
                TDBarrierConfig memberInstance = new TDBarrierConfig();
                memberInstance.ReadRow(dataSR, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDBarrierConfig"));
        }
	    
        /// <summary>
        /// The first row for each barrier ID wins. A later duplicate is logged as an error and left
        /// out of both collections.
        /// </summary>
        private static void OnAddRow(TDBarrierConfig memberInstance)
        {
            int key = memberInstance.barrierID;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDBarrierConfigTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
		
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        /// <summary>
        /// Counts dictionary entries. This equals dataList.Count, because both collections skip the
        /// same duplicates.
        /// </summary>
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDBarrierConfig> dataList
        {
            get { return m_DataList; }
        }
        /// <summary>
        /// On a missing key, logs a warning and returns null rather than throwing.
        /// </summary>
        public static TDBarrierConfig GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDBarrierConfig", key));
            return null;
        }
	}
}
