using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// One row of the guide step table: a step of guide guideId, run in the order of the step ids;
    /// commands lists the step's commands, "ClassName(param1,param2)" separated by ';'.
    /// </summary>
    public class TDGuideStep
    {
        private EInt m_Id = 0;
        private EInt m_GuideId = 0;
        private string m_Commands = string.Empty;

        public int id { get { return m_Id; } }
        public int guideId { get { return m_GuideId; } }
        public string commands { get { return m_Commands; } }

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[field])
                {
                    case 0: m_Id = dataR.ReadInt(); break;
                    case 1: m_GuideId = dataR.ReadInt(); break;
                    case 2: m_Commands = dataR.ReadString(); break;
                    default: break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(3);
            fieldIndex.Add("Id", 0);
            fieldIndex.Add("GuideId", 1);
            fieldIndex.Add("Commands", 2);
            return fieldIndex;
        }
    }
}
