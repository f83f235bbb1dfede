/*
 * Loads the RemoteConfig table into TDRemoteConfig rows, indexed by their string id for GetData.
 * Each Parse empties the index and the list before reading, so a reload drops rows that are no
 * longer in the file, and a repeated id keeps only its first row.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public static class TDRemoteConfigTable
    {
        /// <summary>
        /// Pairs Parse with the table name "RemoteConfig".
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "RemoteConfig");
        private static Dictionary<string, TDRemoteConfig> m_DataCache = new Dictionary<string, TDRemoteConfig>();
        private static List<TDRemoteConfig> m_DataList = new List<TDRemoteConfig>();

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
            // Header names map to the field numbers that TDRemoteConfig.ReadRow expects.
            int[] fileIndex = dataR.GetFieldIndex(TDRemoteConfig.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDRemoteConfig tdData = new TDRemoteConfig();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDRemoteConfig");
        }

        public static TDRemoteConfig GetData(string key)
        {
            TDRemoteConfig data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            // An unknown key logs a warning and returns null.
            Log.w(string.Format("Can't find key {0} in TDRemoteConfig", key));
            return null;
        }

        private static void OnAddRow(TDRemoteConfig memberInstance)
        {
            string key = memberInstance.id;
            // Checked because Dictionary.Add would throw on the repeated key.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDRemoteConfigTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
