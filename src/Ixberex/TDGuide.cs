using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// One row of the guide table: a guide's id, the trigger that starts it and the trigger that
    /// skips it, each written "ClassName(param1,param2)" or left empty.
    /// </summary>
    public class TDGuide
    {
        private EInt m_Id = 0;
        private string m_Trigger = string.Empty;
        private string m_JumpTrigger = string.Empty;

        public int id { get { return m_Id; } }
        public string trigger { get { return m_Trigger; } }
        public string jumpTrigger { get { return m_JumpTrigger; } }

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
                    case 1: m_Trigger = dataR.ReadString(); break;
                    case 2: m_JumpTrigger = dataR.ReadString(); break;
                    default: break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(3);
            fieldIndex.Add("Id", 0);
            fieldIndex.Add("Trigger", 1);
            fieldIndex.Add("JumpTrigger", 2);
            return fieldIndex;
        }
    }
}
