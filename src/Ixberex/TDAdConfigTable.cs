/*
 * Loads the AdConfig table from bytes into TDAdConfig rows, kept both in a dictionary by string id
 * for GetData and in a list in file order for the platform-and-type scan. Parse clears both before
 * reading, so each call replaces the whole table; a row whose id repeats an earlier one is logged
 * and dropped, and the first is kept. Lookups read whatever the last Parse left, which is nothing
 * before the first.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public static class TDAdConfigTable
    {
        /// <summary>
        /// Pairs Parse with the table name "AdConfig"; metaData hands this pair out.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AdConfig");
        private static Dictionary<string, TDAdConfig> m_DataCache = new Dictionary<string, TDAdConfig>();
        private static List<TDAdConfig> m_DataList = new List<TDAdConfig>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            // Maps the file's column headers to the field numbers from
            // TDAdConfig.GetFieldHeadIndex, which ReadRow uses for every row.
            int[] fileIndex = dataR.GetFieldIndex(TDAdConfig.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDAdConfig tdData = new TDAdConfig();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDAdConfig");
        }

        public static TDAdConfig GetData(string key)
        {
            TDAdConfig data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            Log.w(string.Format("Can't find key {0} in TDAdConfig", key));
            // A missing key gives null after a warning, so callers must check the result.
            return null;
        }

        /// <summary>
        /// The rows of one platform and type, in file order; empty when none match.
        /// </summary>
        public static List<TDAdConfig> GetAdDataByPlatformAndType(string platform, int type)
        {
            List<TDAdConfig> result = new List<TDAdConfig>();
            // A linear scan on each call that builds a new list; platform is compared with ordinal
            // string equality.
            for (int i = 0; i < m_DataList.Count; ++i)
            {
                if (m_DataList[i].platform == platform && m_DataList[i].type == type)
                {
                    result.Add(m_DataList[i]);
                }
            }
            return result;
        }

        private static void OnAddRow(TDAdConfig memberInstance)
        {
            string key = memberInstance.id;
            // Both collections skip the duplicate, so the dictionary and the list always hold the
            // same rows.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDAdConfigTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
