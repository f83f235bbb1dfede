using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Runs the nodes that InitExecuteContainer appends, one after the other, from the first
    /// frame after the module awakes. A node that finishes hands over to the next in the same
    /// frame. When the last one finishes, onProcessFinish is raised once.
    /// </summary>
    public abstract class AbstractStartProcess : AbstractModule
    {
        private List<ExecuteNode> m_NodeList = new List<ExecuteNode>();
        private int m_NodeIndex = -1;
        private ExecuteNode m_CurrentNode;

        public event Action onProcessFinish;

        protected abstract void InitExecuteContainer();

        protected void Append(ExecuteNode node)
        {
            m_NodeList.Add(node);
        }

        protected override void OnComAwake()
        {
            InitExecuteContainer();
            AppLoopMgr.S.onUpdate += OnUpdate;
        }

        private void OnUpdate()
        {
            while (true)
            {
                if (m_CurrentNode == null)
                {
                    if (m_NodeIndex + 1 >= m_NodeList.Count)
                    {
                        FinishProcess();
                        return;
                    }
                    m_NodeIndex++;
                    m_CurrentNode = m_NodeList[m_NodeIndex];
                    m_CurrentNode.OnBegin();
                }
                else
                {
                    m_CurrentNode.OnExecute();
                }

                if (!m_CurrentNode.isFinish)
                {
                    return;
                }
                m_CurrentNode = null;
            }
        }

        private void FinishProcess()
        {
            AppLoopMgr.S.onUpdate -= OnUpdate;
            Log.i("Start process finished: " + GetType().Name);
            if (onProcessFinish != null)
            {
                onProcessFinish();
            }
        }
    }
}
