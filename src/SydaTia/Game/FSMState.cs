namespace SydaTia.Game
{
    /// <summary>
    /// One state of an FSMStateMachine; T is the handler the machine passes to every hook.
    /// </summary>
    public abstract class FSMState<T>
    {
        public abstract void Enter(T handler);

        public abstract void Execute(T handler, float dt);

        public abstract void Exit(T handler);
    }
}
