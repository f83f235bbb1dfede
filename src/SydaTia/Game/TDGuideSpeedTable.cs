/*
 * Loads the guide_speed table from a byte buffer into an id-keyed dictionary and an ordered list,
 * then serves lookups from them. Parse, or Reload, which just calls it, empties both collections
 * and reads every row through DataStreamReader, using a column mapping built from the record's
 * field heads. Each record goes to OnAddRow, which rejects duplicate ids. count, dataList and
 * GetData read this shared static state, so they reflect only the most recent Parse.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDGuideSpeedTable
    {
        /// <summary>
        /// Pairs Parse with the table name guide_speed in the metadata object exposed by metaData.
        /// </summary>
        static private TDTableMetaData m_MetaData = new TDTableMetaData(TDGuideSpeedTable.Parse, "guide_speed");
        static private Dictionary<int, TDGuideSpeed> m_DataCache = new Dictionary<int, TDGuideSpeed>();
        static private List<TDGuideSpeed> m_DataList = new List<TDGuideSpeed>();
        static DTableOnParse m_ParseHandler;
        static private void CompleteRowAdd(TDGuideSpeed tdData)
        {

        }

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        public static void Parse(byte[] fileData)
        {
            // Clearing first makes a reparse replace the contents instead of appending; both
            // collections must stay in step, since count reads the dictionary and dataList the
            // list.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataStreamReader = new DataStreamReader(fileData);
            int nLength = dataStreamReader.GetRowCount();
            var fieldHeadIndex = TDGuideSpeed.GetFieldHeadIndex();
            int[] FieldIndex = dataStreamReader.GetFieldIndex(fieldHeadIndex);
            for (int i = 0; i < nLength; ++i)
			{
                TDGuideSpeed memberInstance = new TDGuideSpeed();
                memberInstance.ReadRow(dataStreamReader, FieldIndex );
                OnAddRow(memberInstance);
                // Reset runs on the instance OnAddRow has already stored, so it acts on the cached
                // record itself.
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
            Log.i(string.Format("Parse Success TDGuideSpeed" ) );
        }

        static private void OnAddRow(TDGuideSpeed memberInstance)
        {
            int keyId = memberInstance.id;
            // The first row with an id wins: rows with ids 3, 5, 3 give count 2 and dataList [3,
            // 5], and the second 3 is logged as an error.
            if (m_DataCache.ContainsKey(keyId))
            {
                Log.e(string.Format("Invaild,  TDGuideSpeedTable Id already exists {0}",keyId));
                return;
            }
            m_DataCache.Add(keyId, memberInstance);
			m_DataList.Add(memberInstance);
        }

		public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        public static List<TDGuideSpeed> dataList
        {
            get
            {
                // Returns the live list, which a later Parse clears and refills in place.
                return m_DataList;
            }
        }

        public static TDGuideSpeed GetData (int key)
        {
            if ( m_DataCache.ContainsKey (key) )
            {
                return m_DataCache [key];
            }
            // A missing key logs a warning and yields null, so callers must check the result.
            Log.w (string.Format ("Can't find key {0} in TDGuideSpeed",key));
            return null;
        }
    }
}
