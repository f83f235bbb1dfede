using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table "SocialAdapter" of TDSocialAdapter rows keyed by id.
    /// </summary>
    public static class TDSocialAdapterTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "SocialAdapter");
        private static Dictionary<string, TDSocialAdapter> m_DataCache = new Dictionary<string, TDSocialAdapter>();
        private static List<TDSocialAdapter> m_DataList = new List<TDSocialAdapter>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static List<TDSocialAdapter> dataList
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
            int[] fileIndex = dataR.GetFieldIndex(TDSocialAdapter.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDSocialAdapter tdData = new TDSocialAdapter();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDSocialAdapter");
        }

        /// <summary>
        /// Returns null, with a warning, when the key is absent.
        /// </summary>
        public static TDSocialAdapter GetData(string key)
        {
            TDSocialAdapter data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            Log.w(string.Format("Can't find key {0} in TDSocialAdapter", key));
            return null;
        }

        private static void OnAddRow(TDSocialAdapter memberInstance)
        {
            string key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDSocialAdapterTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
