/*
 * Loads the Purchase table into TDPurchase rows, indexed by string id for GetData and exposed in
 * file order through dataList, which PurchaseMgr walks to collect product ids and to match store
 * results. Parse replaces every row; a repeated id is logged and only its first row is kept.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public static class TDPurchaseTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Purchase");
        private static Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();
        private static List<TDPurchase> m_DataList = new List<TDPurchase>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        /// <summary>
        /// The same list object across reloads, filled anew by each Parse.
        /// </summary>
        public static List<TDPurchase> dataList
        {
            get { return m_DataList; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            // Header names map to the field numbers that TDPurchase.ReadRow expects.
            int[] fileIndex = dataR.GetFieldIndex(TDPurchase.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDPurchase tdData = new TDPurchase();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDPurchase");
        }

        public static TDPurchase GetData(string key)
        {
            TDPurchase data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            // A missing id gives null after a warning.
            Log.w(string.Format("Can't find key {0} in TDPurchase", key));
            return null;
        }

        private static void OnAddRow(TDPurchase memberInstance)
        {
            string key = memberInstance.id;
            // Guards Dictionary.Add, which throws on a repeated key.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDPurchaseTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
