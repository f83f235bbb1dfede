using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// AdPlacement record: an ad placement (the id given to AdDisplayer.SetPlacementID) and the
    /// ads that serve it.
    /// </summary>
    public class TDAdPlacement
    {
        private string m_Id;
        private int m_AdType;
        private string m_AdIDs;

        /// <summary>
        /// Placement id, e.g. "MainReward".
        /// </summary>
        public string id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Ad format, numbered as TDAdConfig.type.
        /// </summary>
        public int adType
        {
            get { return m_AdType; }
        }

        /// <summary>
        /// Ids of the AdConfig rows that serve the placement, comma-separated, in order of
        /// preference.
        /// </summary>
        public string adIDs
        {
            get { return m_AdIDs; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int dataFieldIndex = 0;
            while (true)
            {
                dataFieldIndex = dataR.MoreFieldOnRow();
                if (dataFieldIndex == -1)
                {
                    break;
                }
                switch (filedIndex[dataFieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_AdType = dataR.ReadInt();
                        break;
                    case 2:
                        m_AdIDs = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(3);
            tempHeadIndex.Add("Id", 0);
            tempHeadIndex.Add("AdType", 1);
            tempHeadIndex.Add("AdIDs", 2);
            return tempHeadIndex;
        }
    }
}
