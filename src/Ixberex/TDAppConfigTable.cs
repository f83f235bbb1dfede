using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table "AppConfig" of TDAppConfig rows keyed by id.
    /// </summary>
    public static class TDAppConfigTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AppConfig");
        private static Dictionary<string, TDAppConfig> m_DataCache = new Dictionary<string, TDAppConfig>();
        private static List<TDAppConfig> m_DataList = new List<TDAppConfig>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static List<TDAppConfig> dataList
        {
            get { return m_DataList; }
        }

        /// <summary>
        /// Replaces every row. A row whose id repeats an earlier row's is logged and left out.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            int[] fileIndex = dataR.GetFieldIndex(TDAppConfig.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDAppConfig tdData = new TDAppConfig();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDAppConfig");
        }

        /// <summary>
        /// Returns null, with a warning, when the key is absent.
        /// </summary>
        public static TDAppConfig GetData(string key)
        {
            TDAppConfig data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            Log.w(string.Format("Can't find key {0} in TDAppConfig", key));
            return null;
        }

        private static void OnAddRow(TDAppConfig memberInstance)
        {
            string key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDAppConfigTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
