/*
 * Drives the elevator through a loop of moving to a floor and waiting there to load or unload.
 * Only Move and Wait are registered; None is the idle value that Elevator's tap handler and unlock
 * events move out of. Every state change goes through the overridden SetState, which also saves
 * the state into the elevator data. Move asks Elevator for the next floor and slides toward it.
 * Wait computes the pickup amount and wait time, fills the progress bar, then takes or stashes
 * food before choosing the next state.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
 
    public class ElevatorMachine : StateMachineBase
    {
        public ElevatorMachine(StateEntity entity) : base(entity)
        {
            AddState(StateEnum.MoveState, new ElevatorMoveState(this, entity));
            AddState(StateEnum.WaitState, new ElevatorWaitState(this, entity));
        }

        /// <summary>
        /// Saves after the base switch, so the stored value is always the newly set state.
        /// </summary>
        public override void SetState(StateEnum stateEnum)
        {
            base.SetState(stateEnum);
            ((Elevator)m_Entity).SaveState(stateEnum);
        }
    }

    public class ElevatorMoveState : StateBase
    {
        private int m_TargetFloorIndex = -1;
        private Vector3 m_TargetPos;
        private Vector3 m_Direction;

        public ElevatorMoveState(StateMachineBase machine, StateEntity entity) : base(machine, entity)
        {
            StateEnum = StateEnum.MoveState;

        }
        
        /// <summary>
        /// A target past the last floor is clamped to the last one. If the target equals the
        /// current floor, as with a single floor, it goes straight to waiting. The target keeps the
        /// current x and uses the floor's y.
        /// </summary>
        public override void OnStateIn()
        {
            ((Elevator)m_Entity).SetNextIndex();
            m_TargetFloorIndex = ((Elevator) m_Entity).NextFloorIndex;

            if (m_TargetFloorIndex >= TSingleton<FloorMgr>.S.FloorCount())
            {
                m_TargetFloorIndex = TSingleton<FloorMgr>.S.FloorCount() - 1;
                ((Elevator) m_Entity).NextFloorIndex = m_TargetFloorIndex; 
            }

            if (m_TargetFloorIndex == ((Elevator)m_Entity).CurrentFloorIndex)
            {
                m_StateMachine.SetState(StateEnum.WaitState);
                return;
            }

            m_TargetPos = new Vector3(((Elevator)m_Entity).Position.x, TSingleton<FloorMgr>.S.GetFloorPos(m_TargetFloorIndex).y, 0);
            // Only the sign of y is used later: it sets the travel direction and the arrival test.
            m_Direction = (m_TargetPos - ((Elevator)m_Entity).Position).normalized;
        }

        public override void OnStateUpdate()
        {
            // Remaining distance times direction drops to zero or below once the target is reached
            // or passed. Example: moving up toward y 10 and now at 10.3 gives -0.3, so the
            // elevator snaps to the target to undo the last frame's overshoot.
            if ((m_TargetPos - ((Elevator)m_Entity).Position).y * m_Direction.y <= 0)
            {
                ((Elevator)m_Entity).Position = m_TargetPos;

                m_StateMachine.SetState(StateEnum.WaitState);
                return;
            }
            
            // Steps Speed × deltaTime units per frame along the elevator's own y axis, up or down.
            m_Entity.transform.Translate(0, Time.deltaTime * (m_Direction.y>0?1:-1) * ((Elevator) m_Entity).Speed, 0);
        }

        /// <summary>
        /// The floor index is committed only on leaving, so CurrentFloorIndex stays the departure
        /// floor for the whole trip.
        /// </summary>
        public override void OnStateOut()
        {
            ((Elevator)m_Entity).CurrentFloorIndex = m_TargetFloorIndex;

            m_TargetPos = m_Entity.transform.position;
        }
    }

    public class ElevatorWaitState : StateBase
    {
        private float m_WaitTimeCache;
        private float m_WaitProgress;

        public ElevatorWaitState(StateMachineBase machine, StateEntity entity) : base(machine, entity)
        {
            StateEnum = StateEnum.WaitState;
        }
        
        /// <summary>
        /// The pickup amount must be set before the wait time, because the time on upper floors
        /// depends on it. OnCollectBlockFood carries the floor's block id and the wait time, and a
        /// zero wait finishes on entry.
        /// </summary>
        public override void OnStateIn()
        {
            m_WaitTimeCache = 0;
            
            ((Elevator)m_Entity).UpdateGetFoodCache();
            
            ((Elevator) m_Entity).CalcWaitTime();
            
            TSingleton<EventSystem>.S.Send(EventID.OnCollectBlockFood,TSingleton<FloorMgr>.S.GetBlockIdByFloor(((Elevator)m_Entity).CurrentFloorIndex),
                        ((Elevator)m_Entity).GetElevatorWaitTime);

            if (((Elevator) m_Entity).GetElevatorWaitTime > 0)
            {

                m_WaitProgress = 0;
                
                ((Elevator) m_Entity).ShowProgressImg();
                // Only a timed stop at floor 0 sends the start event, which sets the base robot's
                // working animation.
                if (((Elevator)m_Entity).CurrentFloorIndex == 0)
                {
                    TSingleton<EventSystem>.S.Send(EventID.OnElevatorStartSendFoodToGround); //运送食物上升
                }
            }
            else
            {
                OnTimeReach();
            }
        }

        public override void OnStateUpdate()
        {
            
            // The progress runs from 0 to 1 over the wait time, and OnTimeReach changes state once
            // the elapsed time reaches it.
            m_WaitTimeCache += Time.deltaTime;

            m_WaitProgress = m_WaitTimeCache / ((Elevator) m_Entity).GetElevatorWaitTime;
            ((Elevator) m_Entity).SetProgress(m_WaitProgress);

            if (m_WaitTimeCache >= ((Elevator) m_Entity).GetElevatorWaitTime)
            {
                OnTimeReach();
            }
        }

        /// <summary>
        /// At floor 0 the load is stashed, then the elevator moves on in auto mode or idles at
        /// None. On other floors the food is taken and it always moves on.
        /// </summary>
        private void OnTimeReach()
        {
            if (((Elevator) m_Entity).CurrentFloorIndex == 0)
            {
                ((Elevator) m_Entity).StashFood();
                if (!((Elevator) m_Entity).auto)
                {
                    m_StateMachine.SetState(StateEnum.None);
                }
                else
                {
                    m_StateMachine.SetState(StateEnum.MoveState);
                }
            }
            else
            {
                ((Elevator) m_Entity).GetFood();
                m_StateMachine.SetState(StateEnum.MoveState);
            }
        }

        /// <summary>
        /// Resets and hides the bar. Leaving floor 0 always sends the end event, even after a zero
        /// wait that sent no start event; the base uses it to return the robot to its idle
        /// animation.
        /// </summary>
        public override void OnStateOut()
        { 
            ((Elevator) m_Entity).SetProgress(0);
            ((Elevator) m_Entity).HideProgressImg();
            if (((Elevator) m_Entity).CurrentFloorIndex == 0)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnElevatorEndSendFoodToGround); //运送食物结束
            }
        }
    }


}
