/*
 * Startup step that adds ABTestModule in OnBegin, then on each execute copies its isABLoadFinish
 * flag into isFinish, so isFinish follows that flag.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ABTestNode : ExecuteNode
    {
        private ABTestModule m_ABTestModule;

        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            m_ABTestModule = GameMgr.S.AddCom<ABTestModule>();
        }

        public override void OnExecute()
        {
            if (m_ABTestModule != null)
                isFinish = m_ABTestModule.isABLoadFinish;
        }

    }
}
