/*
 * Sets up a worker state machine over IWorkerStateHandler whose factory registers a single state,
 * Idle. Idle and the base WorkerState leave Enter, Exit and Execute empty, so entering or ticking
 * the machine changes nothing. The machine reports the current state's WorkerStateID, or None when
 * no WorkerState is current.
 */
namespace SydaTia.Game
{
	using Ixberex;

	public class WorkerState : FSMState<IWorkerStateHandler>
	{
		public WorkerState(WorkerStateID stateEnum)
		{
			stateID = stateEnum;
		}

		public WorkerStateID stateID { get; set; }

		public override void Enter(IWorkerStateHandler handler)
		{

		}

		public override void Exit(IWorkerStateHandler handler)
		{

		}

		public override void Execute(IWorkerStateHandler handler, float dt)
		{

		}
	}

	public class WorkerStateFactory : FSMStateFactory<IWorkerStateHandler>
	{
		public WorkerStateFactory(bool alwaysCreate) : base(alwaysCreate)
		{
			InitStateCreator();
		}

		private void InitStateCreator()
		{
			RegisterPlayerState(WorkerStateID.Idle, new WorkerStateIdle(WorkerStateID.Idle));
		}

		/// <summary>
		/// Stamps the id onto the state and registers it under the same id, so the registry key and
		/// the reported stateID always match.
		/// </summary>
		private void RegisterPlayerState(WorkerStateID id, WorkerState state)
		{
			state.stateID = id;
			RegisterState<WorkerStateID>(id, state);
		}
	}

	public class WorkerStateIdle : WorkerState
	{
		public WorkerStateIdle(WorkerStateID stateEnum) : base(stateEnum)
		{

		}

		public override void Enter(IWorkerStateHandler handler)
		{

		}

		public override void Exit(IWorkerStateHandler handler)
		{

		}

		public override void Execute(IWorkerStateHandler handler, float dt)
		{

		}
	}

	public class WorkerStateMachine : FSMStateMachine<IWorkerStateHandler>
	{
		public WorkerStateMachine(IWorkerStateHandler mgr) : base(mgr)
		{
			InitStateFactory();
		}

		public WorkerState currentGameplayState
		{
			get { return currentState as WorkerState; }
		}

		/// <summary>
		/// Gives None both before any state is set and when the current state is not a WorkerState.
		/// </summary>
		public WorkerStateID currentStateID
		{
			get
			{
				WorkerState state = currentGameplayState;
				if (state != null)
				{
					return state.stateID;
				}
				return WorkerStateID.None;
			}
		}

		private void InitStateFactory()
		{
			// Each machine builds its own factory, so state instances are not shared between
			// machines.
			stateFactory = new WorkerStateFactory(false);
		}
	}
}
