/*
 * Holds one row of a table whose only key column is Id. GetFieldHeadIndex gives the column name
 * "Id" the field number 0. ReadRow expects filedIndex to give, for each column position on the
 * row, its field number from that map, and stores the column numbered 0 in m_Id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the guide_speed table (TDGuideSpeedTable), keyed by Id.
    /// </summary>
    public class TDGuideSpeed
    {
        //Key
        private EInt m_Id = 0;

        public TDGuideSpeed()
        {

        }

        public void Reset()
        {
        }

        public int id { get { return m_Id; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            // Runs until MoreFieldOnRow returns -1; every other value it returns is used as an
            // index into filedIndex.
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[field])
                {
                    case 0: m_Id = dataR.ReadInt(); break;
                    default: break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(1);
            fieldIndex.Add("Id", 0);
            return fieldIndex;
        }
    }
}
