/*
 * Holds one Language row, a key and its text, filled by ReadRow from the columns named Key and
 * Text.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Language record: a text key and its text in the table's language.
    /// </summary>
    public class TDLanguage
    {
        private string m_Key;
        private string m_Text;

        public string key
        {
            get { return m_Key; }
        }

        public string text
        {
            get { return m_Text; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            // Reads fields until MoreFieldOnRow returns -1 at the end of the row.
            int dataFieldIndex = 0;
            while (true)
            {
                dataFieldIndex = dataR.MoreFieldOnRow();
                if (dataFieldIndex == -1)
                {
                    break;
                }
                // The file column goes through filedIndex to 0 for Key or 1 for Text; other
                // numbers are passed over, and a missing column leaves its field null.
                switch (filedIndex[dataFieldIndex])
                {
                    case 0:
                        m_Key = dataR.ReadString();
                        break;
                    case 1:
                        m_Text = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Built fresh on each call; the numbers here are the cases ReadRow switches on, so the
            // two must change together.
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(2);
            tempHeadIndex.Add("Key", 0);
            tempHeadIndex.Add("Text", 1);
            return tempHeadIndex;
        }
    }
}
