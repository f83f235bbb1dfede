// Stands in for UnityEngine.Coroutine: a running routine with its stack of nested enumerators and what it
// waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        private int m_ReadyFrame;
        private float m_ResumeTime;
        private Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        /// <summary>
        /// Any other yield, WaitForEndOfFrame included, waits for the next frame here; Unity
        /// resumes WaitForEndOfFrame at the end of this frame.
        /// </summary>
        internal void Wait(object yielded)
        {
            m_ReadyFrame = Time.frameCount + 1;
            m_ResumeTime = float.NegativeInfinity;
            m_WaitFor = yielded as Coroutine;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                m_ResumeTime = Time.time + seconds.m_Seconds;
            }
        }

        internal bool IsReady()
        {
            if (Time.frameCount < m_ReadyFrame || Time.time < m_ResumeTime)
            {
                return false;
            }
            return m_WaitFor == null || m_WaitFor.m_Done;
        }
    }
}
