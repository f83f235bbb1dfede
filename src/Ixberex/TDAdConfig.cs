using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// AdConfig record: one ad unit of one ad platform.
    /// </summary>
    public class TDAdConfig
    {
        private string m_Id;
        private string m_Platform;
        private int m_Type;
        private string m_UnitID;
        private float m_Ecpm;

        public string id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Ad platform name as the adapters give it (adPlatform), e.g. "mintegral".
        /// </summary>
        public string platform
        {
            get { return m_Platform; }
        }

        /// <summary>
        /// Ad format; the Mintegral adapters load type 1 as interstitial video and type 2 as
        /// interactive.
        /// </summary>
        public int type
        {
            get { return m_Type; }
        }

        public string unitID
        {
            get { return m_UnitID; }
        }

        /// <summary>
        /// Revenue per thousand impressions, logged on each show.
        /// </summary>
        public float ecpm
        {
            get { return m_Ecpm; }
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
                        m_Platform = dataR.ReadString();
                        break;
                    case 2:
                        m_Type = dataR.ReadInt();
                        break;
                    case 3:
                        m_UnitID = dataR.ReadString();
                        break;
                    case 4:
                        m_Ecpm = dataR.ReadFloat();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(5);
            tempHeadIndex.Add("Id", 0);
            tempHeadIndex.Add("Platform", 1);
            tempHeadIndex.Add("Type", 2);
            tempHeadIndex.Add("UnitID", 3);
            tempHeadIndex.Add("Ecpm", 4);
            return tempHeadIndex;
        }
    }
}
