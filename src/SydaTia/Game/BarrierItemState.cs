/*
 * Defines the barrier item's five states and the machine and factory that hold them, all working
 * against IBarrierItemStateHandler. The factory registers one instance per BarrierStateID. The
 * machine reports the current state's id, or None when no barrier state is current. Locked,
 * WaitToShow and WaitDone only toggle the view's three panels on Enter. Unlocked starts a
 * one-second countdown timer and redraws the progress every frame. Passed hides the view,
 * announces the pass and destroys it. No state switches to another; the controller chooses each
 * transition.
 */
using Ixberex;
using UnityEngine;
using Spine.Unity;

namespace SydaTia.Game
{
    public class BarrierItemStateFactory : FSMStateFactory<IBarrierItemStateHandler>
    {
        public BarrierItemStateFactory(bool alwaysCreate) : base(alwaysCreate)
        {
            InitStateCreator();
        }

        private void InitStateCreator()
        {
            RegisterPlayerState(BarrierStateID.WaitToShow, new BarrierItemStateWaitToShow(BarrierStateID.WaitToShow));
            RegisterPlayerState(BarrierStateID.Locked, new BarrierItemStateLocked(BarrierStateID.Locked));
            RegisterPlayerState(BarrierStateID.Unlocked, new BarrierItemStateUnlocked(BarrierStateID.Unlocked));
            RegisterPlayerState(BarrierStateID.WaitDone, new BarrierItemStateWaitDone(BarrierStateID.WaitDone));
            RegisterPlayerState(BarrierStateID.Passed, new BarrierItemStatePassed(BarrierStateID.Passed));
        }

        /// <summary>
        /// Stamps the id onto the state again and registers it under that same id, so the registry
        /// key and stateID always match and currentStateID reports the key used to enter.
        /// </summary>
        private void RegisterPlayerState(BarrierStateID id, BarrierItemState state)
        {
            state.stateID = id;
            RegisterState(id, state);
        }
    }

    public class BarrierItemStateMachine : FSMStateMachine<IBarrierItemStateHandler>
    {
        public BarrierItemStateMachine(IBarrierItemStateHandler mgr) : base(mgr)
        {
            InitStateFactory();
        }

        public BarrierItemState currentGameplayState
        {
            get { return currentState as BarrierItemState; }
        }

        /// <summary>
        /// Falls back to None when no state is set or the current one is not a BarrierItemState;
        /// the controller relies on this so its first RefreshState always enters a state.
        /// </summary>
        public BarrierStateID currentStateID
        {
            get
            {
                BarrierItemState state = currentGameplayState;
                if (state != null)
                {
                    return state.stateID;
                }
                return BarrierStateID.None;
            }
        }

        private void InitStateFactory()
        {
            stateFactory = new BarrierItemStateFactory(false);
        }
    }

    /// <summary>
    /// Base for the barrier states; its hooks are empty, so a subclass only overrides what it
    /// needs.
    /// </summary>
    public class BarrierItemState : FSMState<IBarrierItemStateHandler>
    {
        public BarrierItemState(BarrierStateID stateEnum)
        {
            stateID = stateEnum;
        }

        public BarrierStateID stateID { get; set; }

        public override void Enter(IBarrierItemStateHandler handler)
        {

        }

        public override void Exit(IBarrierItemStateHandler handler)
        {

        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {

        }
    }

    public class BarrierItemStateLocked : BarrierItemState
    {
        public BarrierItemStateLocked(BarrierStateID stateEnum) : base(stateEnum)
        {

        }

        /// <summary>
        /// Only the unlock panel (cost and unlock button) is shown.
        /// </summary>
        public override void Enter(IBarrierItemStateHandler handler)
        {
            BarrierItemView view = handler.GetItemView();
            view.ShowWaitDoneObj(false);
            view.ShowUnlockObj(true);
            view.ShowWaitProgressObj(false);
        }

        public override void Exit(IBarrierItemStateHandler handler)
        {

        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {

        }
    }

    public class BarrierItemStatePassed : BarrierItemState
    {
        public BarrierItemStatePassed(BarrierStateID stateEnum) : base(stateEnum)
        {

        }

        /// <summary>
        /// Hides the view first and then sends OnBarrierPassed with the controller. It then
        /// destroys the view object, which Unity carries out at the end of the frame, so listeners
        /// can still read the view during the event.
        /// </summary>
        public override void Enter(IBarrierItemStateHandler handler)
        {
            handler.GetItemView().gameObject.SetActive(false);
            TSingleton<EventSystem>.S.Send(EventID.OnBarrierPassed, handler.GetController());
            Object.Destroy(handler.GetItemView().gameObject);
        }

        public override void Exit(IBarrierItemStateHandler handler)
        {
        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {

        }
    }

    public class BarrierItemStateUnlocked : BarrierItemState
    {
        /// <summary>
        /// Cached on Enter because Execute uses them directly instead of going through the handler.
        /// </summary>
        BarrierItemView m_View;
        BarrierItemData m_Data;
        /// <summary>
        /// Kept so Exit can cancel the exact timer that Enter posted.
        /// </summary>
        int m_TimerId;
        public BarrierItemStateUnlocked(BarrierStateID stateEnum) : base(stateEnum)
        {

        }

        /// <summary>
        /// Each timer tick takes one second off the saved wait. The panels switch to the progress
        /// bar with the unlock panel and done panel hidden.
        /// </summary>
        public override void Enter(IBarrierItemStateHandler handler)
        {
            m_Data = handler.GetItemData();

            /// 进入关卡解锁倒计时
            m_TimerId = TMonoSingleton<Timer>.S.Post2Really(delegate (int i)
            {
                m_Data.SubWaitTime(1);
            }, 1.0f, -1);

            m_View = handler.GetItemView();
            m_View.ShowWaitDoneObj(false);
            m_View.ShowUnlockObj(false);
            m_View.ShowWaitProgressObj(true);
        }

        public override void Exit(IBarrierItemStateHandler handler)
        {
            TMonoSingleton<Timer>.S.Cancel(m_TimerId);
        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {
            // Elapsed share of the full wait: with 600 total and 150 left, (600 - 150) / 600 =
            // 0.75.
            float progress = (m_Data.TotalUnlockWaitTime - m_Data.UnlockWaitTime) / m_Data.TotalUnlockWaitTime;
            m_View.WaitProgressBar.fillAmount = progress;
            m_View.WaitTime.text = DateFormatHelper.FormatTime(m_Data.UnlockWaitTime);
            // The diamond price is redrawn only on exact multiples. With a ratio of 60, it changes
            // at 240 to 4 and keeps that value down to 181.
            if (m_Data.UnlockWaitTime % Define.DIAMOND_TO_SECOND == 0)
            {
                m_View.WaitDiamondBtnText.text = (m_Data.UnlockWaitTime / Define.DIAMOND_TO_SECOND).ToString();
            }
        }
    }

    public class BarrierItemStateWaitDone : BarrierItemState
    {
        public BarrierItemStateWaitDone(BarrierStateID stateEnum) : base(stateEnum)
        {

        }

        /// <summary>
        /// Shows only the wait-done panel, hiding the unlock and progress panels.
        /// </summary>
        public override void Enter(IBarrierItemStateHandler handler)
        {
            BarrierItemView view = handler.GetItemView();
            view.ShowWaitDoneObj(true);
            view.ShowUnlockObj(false);
            view.ShowWaitProgressObj(false);
        }

        public override void Exit(IBarrierItemStateHandler handler)
        {

        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {

        }
    }

    public class BarrierItemStateWaitToShow : BarrierItemState
    {
        public BarrierItemStateWaitToShow(BarrierStateID stateEnum) : base(stateEnum)
        {

        }

        /// <summary>
        /// All three panels are hidden while the barrier's block is not reached yet.
        /// </summary>
        public override void Enter(IBarrierItemStateHandler handler)
        {
            BarrierItemView view = handler.GetItemView();
            view.ShowWaitDoneObj(false);
            view.ShowUnlockObj(false);
            view.ShowWaitProgressObj(false);
        }

        public override void Exit(IBarrierItemStateHandler handler)
        {

        }

        public override void Execute(IBarrierItemStateHandler handler, float dt)
        {

        }
    }
}
