/*
 * Holds one Const row, filled column by column by ReadRow using the header map from
 * GetFieldHeadIndex.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Const record: a named constant and its value as text.
    /// </summary>
    public class TDConst
    {
        private string m_Key;
        private string m_Value;

        public string key
        {
            get { return m_Key; }
        }

        public string value
        {
            get { return m_Value; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            // MoreFieldOnRow gives the file column of the next field on the row, or -1 when the
            // row is done, which ends the loop.
            int dataFieldIndex = 0;
            while (true)
            {
                dataFieldIndex = dataR.MoreFieldOnRow();
                if (dataFieldIndex == -1)
                {
                    break;
                }
                // filedIndex turns that file column into 0 for Key or 1 for Value; any other
                // number reads nothing here, and a column absent from the file leaves its field
                // null.
                switch (filedIndex[dataFieldIndex])
                {
                    case 0:
                        m_Key = dataR.ReadString();
                        break;
                    case 1:
                        m_Value = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // A new dictionary on every call, so a caller can change it without affecting others.
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(2);
            tempHeadIndex.Add("Key", 0);
            tempHeadIndex.Add("Value", 1);
            return tempHeadIndex;
        }
    }
}
