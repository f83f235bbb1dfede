/*
 * Loads the AdPlacement table into TDAdPlacement rows, indexed by string id for GetData and listed
 * in file order through dataList. Each Parse empties both and reloads them, keeping the first row
 * of any repeated id and logging the rest.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public static class TDAdPlacementTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AdPlacement");
        private static Dictionary<string, TDAdPlacement> m_DataCache = new Dictionary<string, TDAdPlacement>();
        private static List<TDAdPlacement> m_DataList = new List<TDAdPlacement>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        /// <summary>
        /// This is the live list, not a copy: a later Parse clears and refills this same object, so
        /// callers that hold it see the new rows.
        /// </summary>
        public static List<TDAdPlacement> dataList
        {
            get { return m_DataList; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            // Header names map to the field numbers that TDAdPlacement.ReadRow expects.
            int[] fileIndex = dataR.GetFieldIndex(TDAdPlacement.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDAdPlacement tdData = new TDAdPlacement();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDAdPlacement");
        }

        public static TDAdPlacement GetData(string key)
        {
            TDAdPlacement data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data;
            }
            // An unknown key logs a warning and returns null.
            Log.w(string.Format("Can't find key {0} in TDAdPlacement", key));
            return null;
        }

        private static void OnAddRow(TDAdPlacement memberInstance)
        {
            string key = memberInstance.id;
            // Checked before adding because Dictionary.Add throws on a repeated key; skipping here
            // also keeps the duplicate out of the list.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDAdPlacementTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
