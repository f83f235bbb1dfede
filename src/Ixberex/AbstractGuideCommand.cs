using System;

namespace Ixberex
{
    /// <summary>
    /// One action of a guide step. The step starts all its commands; the first command that calls
    /// FinishStep ends the step: that command is finished with forceClean false, the others with
    /// forceClean true.
    /// </summary>
    public abstract class AbstractGuideCommand
    {
        private Action<AbstractGuideCommand> m_StepListener;

        public virtual void SetParam(object[] param)
        {
        }

        public void Start(Action<AbstractGuideCommand> stepListener)
        {
            m_StepListener = stepListener;
            OnStart();
        }

        public void Finish(bool forceClean)
        {
            m_StepListener = null;
            OnFinish(forceClean);
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnFinish(bool forceClean)
        {
        }

        protected void FinishStep()
        {
            if (m_StepListener != null)
            {
                m_StepListener(this);
            }
        }
    }
}
