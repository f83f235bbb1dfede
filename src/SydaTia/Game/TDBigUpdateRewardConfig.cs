/*
 * Loads the big-update reward table, one TDBigUpdateRewardConfig per zone, and indexes the rows by
 * their ZoneID text. Parse reads the buffer row by row, and ReadRow fills each row from the
 * columns named in GetFieldHeadIndex. OnAddRow then stores the row in the shared dictionary and
 * list, which count, dataList and GetData read. Lookups only return data after Parse or Reload has
 * run.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// A row holding a zone key and three integer columns. Any column missing from the data stays 0
    /// or null.
    /// </summary>
    public class TDBigUpdateRewardConfig
    {
        /// <summary>
        /// The string key for the table. A row without a ZoneID column leaves it null, and
        /// OnAddRow's ContainsKey then throws ArgumentNullException, which stops Parse.
        /// </summary>
        private string m_ZoneID = null;
        private EInt m_Elevator0 = 0;
        private EInt m_Transport0 = 0;
        private EInt m_Kitchen0 = 0;
        public TDBigUpdateRewardConfig()
        {
            
        }
        public void Reset()
        {
                    }
        public string zoneID { get { return m_ZoneID; } }
        public int elevator0 { get { return m_Elevator0; } }
        public int transport0 { get { return m_Transport0; } }
        public int kitchen0 { get { return m_Kitchen0; } }

        /// <summary>
        /// Assigns each cell to the slot that filedIndex gives for its column. Slot values outside
        /// 0–3 are skipped.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_ZoneID = dataR.ReadString(); break;
                    case 1: m_Elevator0 = dataR.ReadInt(); break;
                    case 2: m_Transport0 = dataR.ReadInt(); break;
                    case 3: m_Kitchen0 = dataR.ReadInt(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// The slot numbers here must stay aligned with the case labels in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(4);
            fieldIndex.Add("ZoneID", 0);
            fieldIndex.Add("Elevator0", 1);
            fieldIndex.Add("Transport0", 2);
            fieldIndex.Add("Kitchen0", 3);
            return fieldIndex;
        }
    }
	    
	public static class TDBigUpdateRewardConfigTable
	{
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "BigUpdateRewardConfig");
        /// <summary>
        /// Keyed by ZoneID with the default case-sensitive ordinal comparison, so "A1" and "a1" are
        /// separate zones.
        /// </summary>
        private static Dictionary<string, TDBigUpdateRewardConfig> m_DataCache = new Dictionary<string, TDBigUpdateRewardConfig>();
        private static List<TDBigUpdateRewardConfig> m_DataList = new List<TDBigUpdateRewardConfig>();

        private static void CompleteRowAdd(TDBigUpdateRewardConfig tdData)
        {
        }
		
		

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }
		
        /// <summary>
        /// Empties both collections, then reads every row in order. Each row goes through ReadRow,
        /// OnAddRow, Reset and CompleteRowAdd; Reset and CompleteRowAdd are empty for this table.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            
            DataStreamReader dataSR = new DataStreamReader(fileData);
            int rowCount = dataSR.GetRowCount();
            int[] filedIndex = dataSR.GetFieldIndex(TDBigUpdateRewardConfig.GetFieldHeadIndex());

            for (int i = 0; i < rowCount; i++)
            {
                TDBigUpdateRewardConfig memberInstance = new TDBigUpdateRewardConfig();
                memberInstance.ReadRow(dataSR, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDBigUpdateRewardConfig"));
        }
	    
        /// <summary>
        /// The first row for each zone wins. Duplicates are logged as errors and dropped from both
        /// collections.
        /// </summary>
        private static void OnAddRow(TDBigUpdateRewardConfig memberInstance)
        {
            string key = memberInstance.zoneID;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDBigUpdateRewardConfigTable Id already exists {0}", key));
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
        public static List<TDBigUpdateRewardConfig> dataList
        {
            get { return m_DataList; }
        }
        /// <summary>
        /// Returns null after a warning if the zone is absent, so callers must check the result.
        /// </summary>
        public static TDBigUpdateRewardConfig GetData(string key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDBigUpdateRewardConfig", key));
            return null;
        }
	}
}
