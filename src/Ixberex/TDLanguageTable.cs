using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table of TDLanguage rows keyed by key, one file per language:
    /// "Language_&lt;SystemLanguage name&gt;", e.g. "Language_English".
    /// </summary>
    public static class TDLanguageTable
    {
        private static Dictionary<string, TDLanguage> m_DataCache = new Dictionary<string, TDLanguage>();
        private static List<TDLanguage> m_DataList = new List<TDLanguage>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            int[] fileIndex = dataR.GetFieldIndex(TDLanguage.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDLanguage tdData = new TDLanguage();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDLanguage");
        }

        /// <summary>
        /// The table of I18Mgr's current language.
        /// </summary>
        public static TDTableMetaData GetLanguageMetaData()
        {
            return new TDTableMetaData(Parse, "Language_" + I18Mgr.S.language);
        }

        /// <summary>
        /// The text of key; a key with no row gives the key itself, with a warning.
        /// </summary>
        public static string Get(string key)
        {
            TDLanguage data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data.text;
            }
            Log.w("TDLanguageTable: no text for key " + key);
            return key;
        }

        private static void OnAddRow(TDLanguage memberInstance)
        {
            string key = memberInstance.key;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDLanguageTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
