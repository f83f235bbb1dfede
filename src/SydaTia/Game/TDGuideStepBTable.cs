/*
 * Builds an in-memory copy of the guide_step_b table and answers id lookups against it. Parse,
 * which Reload merely forwards to, wipes the static dictionary and list, maps column positions
 * from the record's field heads, then reads one TDGuideStepB per row and hands it to OnAddRow.
 * OnAddRow adds a row only when its id is new, so the dictionary and list keep the same entries in
 * file order. The accessors all share this state and see only the latest load.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDGuideStepBTable
    {
        /// <summary>
        /// Ties Parse to the table name guide_step_b through the metadata returned by metaData.
        /// </summary>
        static private TDTableMetaData m_MetaData = new TDTableMetaData(TDGuideStepBTable.Parse, "guide_step_b");
        static private Dictionary<int, TDGuideStepB> m_DataCache = new Dictionary<int, TDGuideStepB>();
        static private List<TDGuideStepB> m_DataList = new List<TDGuideStepB>();
        static DTableOnParse m_ParseHandler;
        static private void CompleteRowAdd(TDGuideStepB tdData)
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
            // Both collections are emptied before reading, so loading a new buffer discards every
            // earlier row.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataStreamReader = new DataStreamReader(fileData);
            int nLength = dataStreamReader.GetRowCount();
            var fieldHeadIndex = TDGuideStepB.GetFieldHeadIndex();
            int[] FieldIndex = dataStreamReader.GetFieldIndex(fieldHeadIndex);
            for (int i = 0; i < nLength; ++i)
			{
                TDGuideStepB memberInstance = new TDGuideStepB();
                memberInstance.ReadRow(dataStreamReader, FieldIndex );
                OnAddRow(memberInstance);
                // Reset is applied after the record is stored, so it changes the same object held
                // in the dictionary and list.
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
            Log.i(string.Format("Parse Success TDGuideStepB" ) );
        }

        static private void OnAddRow(TDGuideStepB memberInstance)
        {
            int keyId = memberInstance.id;
            // A repeated id is logged and dropped: ids 7, 7, 9 store only the first 7 and the 9,
            // giving count 2.
            if (m_DataCache.ContainsKey(keyId))
            {
                Log.e(string.Format("Invaild,  TDGuideStepBTable Id already exists {0}",keyId));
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

        public static List<TDGuideStepB> dataList
        {
            get
            {
                // Callers get the list object itself, so it changes under them when Parse runs
                // again.
                return m_DataList;
            }
        }

        public static TDGuideStepB GetData (int key)
        {
            if ( m_DataCache.ContainsKey (key) )
            {
                return m_DataCache [key];
            }
            // When the key is absent, this logs a warning and returns null instead of throwing.
            Log.w (string.Format ("Can't find key {0} in TDGuideStepB",key));
            return null;
        }
    }
}
