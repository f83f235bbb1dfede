namespace SydaTia.Game
{
    /// <summary>
    /// One state of a StateMachineBase, acting on the machine's StateEntity.
    /// </summary>
    public abstract class StateBase
    {
        protected StateMachineBase m_StateMachine;
        protected StateEntity m_Entity;

        public StateBase(StateMachineBase machine, StateEntity entity)
        {
            m_StateMachine = machine;
            m_Entity = entity;
        }

        public StateEnum StateEnum { get; protected set; }

        public abstract void OnStateIn();

        public abstract void OnStateUpdate();

        public abstract void OnStateOut();
    }
}
