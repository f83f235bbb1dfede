using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// State machine of a StateEntity. StateEnum.None has no state object: the machine idles.
    /// </summary>
    public class StateMachineBase
    {
        protected StateEntity m_Entity;

        private Dictionary<StateEnum, StateBase> m_States = new Dictionary<StateEnum, StateBase>();
        private StateEnum m_CurrentStateEnum = StateEnum.None;
        private StateBase m_CurrentState;

        public StateMachineBase(StateEntity entity)
        {
            m_Entity = entity;
        }

        public StateEnum GetCurrentState
        {
            get { return m_CurrentStateEnum; }
        }

        public void AddState(StateEnum stateEnum, StateBase state)
        {
            m_States[stateEnum] = state;
        }

        /// <summary>
        /// Sets the first state without entering it; MachineStart enters it.
        /// </summary>
        public void InitState(StateEnum stateEnum)
        {
            m_CurrentStateEnum = stateEnum;
            m_CurrentState = FindState(stateEnum);
        }

        public void MachineStart()
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.OnStateIn();
            }
        }

        /// <summary>
        /// The old state leaves, then the new one is current and enters. A state may call
        /// SetState again from its OnStateIn.
        /// </summary>
        public virtual void SetState(StateEnum stateEnum)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.OnStateOut();
            }

            m_CurrentStateEnum = stateEnum;
            m_CurrentState = FindState(stateEnum);

            if (m_CurrentState != null)
            {
                m_CurrentState.OnStateIn();
            }
        }

        public void MachineUpdate()
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.OnStateUpdate();
            }
        }

        private StateBase FindState(StateEnum stateEnum)
        {
            StateBase state;
            m_States.TryGetValue(stateEnum, out state);
            return state;
        }
    }
}
