using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table "Const" of TDConst rows keyed by key. InitArrays lays the values of an enum's names
    /// out by the enum's values, for QueryString.
    /// </summary>
    public static class TDConstTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Const");
        private static Dictionary<string, TDConst> m_DataCache = new Dictionary<string, TDConst>();
        private static string[] m_StringArray = new string[0];

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            int[] fileIndex = dataR.GetFieldIndex(TDConst.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDConst tdData = new TDConst();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
            }
            Log.i("Parse Success TDConst");
        }

        /// <summary>
        /// For each name of enumType, takes the value of the row with that key and puts it at the
        /// name's value. A name with no row is logged and stays null.
        /// </summary>
        public static void InitArrays(Type enumType)
        {
            Array values = Enum.GetValues(enumType);
            int size = 0;
            foreach (object value in values)
            {
                size = Math.Max(size, Convert.ToInt32(value) + 1);
            }
            m_StringArray = new string[size];
            foreach (object value in values)
            {
                string name = Enum.GetName(enumType, value);
                TDConst data;
                if (m_DataCache.TryGetValue(name, out data))
                {
                    m_StringArray[Convert.ToInt32(value)] = data.value;
                }
                else
                {
                    Log.w("TDConstTable: no row for " + name);
                }
            }
        }

        /// <summary>
        /// The value laid out by InitArrays for key, or defaultValue when there is none.
        /// </summary>
        public static string QueryString<T>(T key, string defaultValue = "") where T : IConvertible
        {
            int index = key.ToInt32(null);
            if (index < 0 || index >= m_StringArray.Length || m_StringArray[index] == null)
            {
                return defaultValue;
            }
            return m_StringArray[index];
        }

        private static void OnAddRow(TDConst memberInstance)
        {
            string key = memberInstance.key;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invalid, TDConstTable key already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
        }
    }
}
