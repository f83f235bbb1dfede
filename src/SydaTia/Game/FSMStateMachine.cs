using System;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs one state at a time for a handler. Subclasses set stateFactory in their constructor.
    /// </summary>
    public class FSMStateMachine<T>
    {
        private T m_Handler;
        private FSMState<T> m_CurrentState;
        private FSMStateFactory<T> m_StateFactory;

        public FSMStateMachine(T handler)
        {
            m_Handler = handler;
        }

        protected FSMStateFactory<T> stateFactory
        {
            get { return m_StateFactory; }
            set { m_StateFactory = value; }
        }

        public FSMState<T> currentState
        {
            get { return m_CurrentState; }
        }

        /// <summary>
        /// Exits the current state, then enters the one registered under id, even when it is the
        /// same state. The new state is current before its Enter runs.
        /// </summary>
        public void SetCurrentStateByID<K>(K id) where K : IConvertible
        {
            FSMState<T> nextState = m_StateFactory.GetState(id);

            if (m_CurrentState != null)
            {
                m_CurrentState.Exit(m_Handler);
            }

            m_CurrentState = nextState;

            if (m_CurrentState != null)
            {
                m_CurrentState.Enter(m_Handler);
            }
        }

        public void UpdateState(float dt)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Execute(m_Handler, dt);
            }
        }
    }
}
