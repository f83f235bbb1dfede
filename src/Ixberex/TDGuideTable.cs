/*
 * Reads the guide table's bytes into TDGuide rows, held both in a dictionary by id and in a list.
 * metaData pairs Parse with the name "guide" so a table loader can call it. Each Parse empties and
 * refills the same two collections, so a reference taken from dataList earlier shows the new rows.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table "guide" of TDGuide rows keyed by id; dataList keeps the file order.
    /// </summary>
    public static class TDGuideTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "guide");
        private static Dictionary<int, TDGuide> m_DataCache = new Dictionary<int, TDGuide>();
        private static List<TDGuide> m_DataList = new List<TDGuide>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static List<TDGuide> dataList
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
            // fileIndex turns the file's column positions into the field numbers that
            // TDGuide.ReadRow switches on.
            int[] fileIndex = dataR.GetFieldIndex(TDGuide.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDGuide tdData = new TDGuide();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
                // TDGuide.Reset has an empty body, so this call leaves the stored row unchanged.
                tdData.Reset();
            }
            Log.i("Parse Success TDGuide");
        }

        private static void OnAddRow(TDGuide memberInstance)
        {
            int keyId = memberInstance.id;
            // The check keeps the dictionary and list in step: ids 1, 2, 1 leave two rows, and id
            // 1 stays the first one read.
            if (m_DataCache.ContainsKey(keyId))
            {
                Log.e(string.Format("Invalid, TDGuideTable Id already exists {0}", keyId));
                return;
            }
            m_DataCache.Add(keyId, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
