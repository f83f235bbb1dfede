/*
 * Holds one RemoteConfig row, a key and its fallback value as text, read by ReadRow from the
 * columns Id and Value.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// RemoteConfig record: a remote-config key and the value used until a remote value
    /// arrives.
    /// </summary>
    public class TDRemoteConfig
    {
        private string m_Id;
        private string m_Value;

        /// <summary>
        /// The remote-config key, e.g. "block".
        /// </summary>
        public string id
        {
            get { return m_Id; }
        }

        public string value
        {
            get { return m_Value; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            // MoreFieldOnRow returns the next field's file column, or -1 once the row has no more
            // fields, which ends the loop.
            int dataFieldIndex = 0;
            while (true)
            {
                dataFieldIndex = dataR.MoreFieldOnRow();
                if (dataFieldIndex == -1)
                {
                    break;
                }
                // filedIndex maps the file column to 0 for Id or 1 for Value; other numbers read
                // nothing here, and a column missing from the file leaves its field null.
                switch (filedIndex[dataFieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadString();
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
            // A new map on each call, whose numbers must match the cases in ReadRow.
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(2);
            tempHeadIndex.Add("Id", 0);
            tempHeadIndex.Add("Value", 1);
            return tempHeadIndex;
        }
    }
}
