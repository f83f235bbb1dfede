using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Ready while a block of the current area has reached a level, also after a restart (the
    /// level-up event is not sent again then). Params: the block id and the level, e.g.
    /// BlockLevelTrigger(1,5).
    /// </summary>
    public class BlockLevelTrigger : ITrigger
    {
        private int m_BlockId;
        private int m_Level;

        public bool isReady
        {
            get { return TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(m_BlockId).level >= m_Level; }
        }

        public void SetParam(object[] param)
        {
            m_BlockId = int.Parse((string)param[0]);
            m_Level = int.Parse((string)param[1]);
        }

        public void Start(Action<bool, ITrigger> l)
        {
        }

        public void Stop()
        {
        }
    }
}
