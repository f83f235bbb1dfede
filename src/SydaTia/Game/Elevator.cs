/*
 * Moves the elevator between floors: it takes food from each upper floor's stash and carries the
 * load to floor 0, where it adds it to the stored total. Floor positions from FloorMgr are in
 * m_RelatedRoot's local space, and Position converts to and from that space. Init loads the data,
 * picks a start state from the saved state and the auto-move setting, initialises ElevatorHome,
 * then builds and starts an ElevatorMachine whose states call back into SetNextIndex,
 * UpdateGetFoodCache, CalcWaitTime, GetFood and StashFood. Floor index, state and food amounts
 * live in the shared ElevatorItemData, so progress persists.
 */
using DG.Tweening;
using Ixberex;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class Elevator : StateEntity, IGuideObserver
    {
        [SerializeField]
        private GameObject m_Body;
        
        [SerializeField] 
        private Transform m_RelatedRoot;
        
        [SerializeField] 
        private Image m_ProgressImg;
        
        [SerializeField] 
        private Text m_FoodInElevatorText;

        [SerializeField]
        private ElevatorHome m_ElevatorBase;

        [SerializeField]
        private Image m_Man;
        
        [SerializeField]
        private Image m_ElevatorImg;
        
        [SerializeField]
        private Image m_ChainImg;

        [SerializeField]
        private Image m_FoodAmountImg;

        /// <summary>
        /// When true, the elevator goes straight back to moving after unloading at floor 0. When
        /// false, it drops to None until the worker is tapped.
        /// </summary>
        public bool auto;

        /// <summary>
        /// Carried food divided by max load; set by CalcElevatorFillAmount and used for the stacked
        /// food bar.
        /// </summary>
        private float m_FillAmount;
        private float m_WaitTime;
        /// <summary>
        /// Floor chosen by SetNextIndex and read by the move state as its target.
        /// </summary>
        private int m_NextIndex;

        private TDElevatorConfig m_ElevatorConfig;

        private WorldData.ElevatorItemData m_Data;

        private UIBlinkImage m_ManBlinkImage;
        
        /// <summary>
        /// Work values for one pickup: the floor's stash, the room left in the elevator, and in
        /// m_GetFoodCache the amount GetFood will take.
        /// </summary>
        private double m_FloorFoodCache;
        private double m_LeftFoodCache;
        /// <summary>
        /// Max load of the current level's config, refreshed by UpdateData.
        /// </summary>
        private double m_LevelLimitFood;
        
        private double m_BigIntZero;
        private double m_GetFoodCache;

        /// <summary>
        /// Registers floor 0's stop with FloorMgr, converted into m_RelatedRoot space so it matches
        /// the Position property.
        /// </summary>
        public void InitFirstFloorPos()
        {
            TSingleton<FloorMgr>.S.AddFloorPos(m_RelatedRoot.InverseTransformPoint(m_ElevatorBase.GetFirstRootPos()));
        }

        /// <summary>
        /// When auto-move is off, the saved state is used as is. When it is on, the elevator snaps
        /// to its saved floor, and a saved None becomes MoveState so it resumes at once. Area 2
        /// with no unlocked block is held at None, and OnBlockUnlocked later starts it.
        /// </summary>
        public void Init()
        {
            TSingleton<GuideObjectMgr>.S.AddObserver(this);
            InitData();
            HideProgressImg();
            StateEnum startState = (StateEnum) m_Data.GetState();
            if (IsAutoMoveEnabled())
            {
                Vector3 elevatorTargetPos = m_RelatedRoot.TransformPoint(TSingleton<FloorMgr>.S.GetFloorPos(m_Data.GetCurrentFloorIndex()));
                // Only y follows the floor; x and z keep the scene layout.
                transform.position = new Vector3(transform.position.x, elevatorTargetPos.y, transform.position.z);

                if (m_Data.GetState() != (int)StateEnum.None)
                {
                    startState = (StateEnum) m_Data.GetState();
                    Log.i("save state " + startState.ToString());
                }
                else
                {
                    startState = StateEnum.MoveState;
                }

                if (TSingleton<GameDataMgr>.S.GetWorldData().curAreaId ==2 && TSingleton<GameDataMgr>
                    .S.GetWorldData().GetMaxUnlockedBlockId()==0)
                {
                    startState = StateEnum.None;
                }
            }

            // Sets auto before the machine starts, so the first unload at floor 0 already knows
            // whether to continue.
            CheckAuto();
            m_ElevatorBase.Init();
            // Built only after m_Data and the config are loaded, because the states read them.
            // Update skips the machine until it exists.
            m_StateMachine = new ElevatorMachine(this);
            m_StateMachine.InitState(startState);
            m_StateMachine.MachineStart();
            
            RegisterEvent();
            InitBtn();
            UpdateUI();
        }

        private void InitData()
        {
            m_Data = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData();
            UpdateData();
        }

        /// <summary>
        /// Rerun on level up, so Speed, load time and the load limit follow the new level.
        /// </summary>
        void UpdateData()
        {
            m_ElevatorConfig = TDElevatorConfigTable.GetData(m_Data.GetLevel());
            
            m_LevelLimitFood = m_ElevatorConfig.GetMaxLoad();
        }

        private void RegisterEvent()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnElevatorLevelUp, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnBlockFoodChanged, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnBlock1Level5Reached, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnBlockUnlocked, HandleEvent);
        }

        private void UnRegisterEvent()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnElevatorLevelUp, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockFoodChanged, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBlock1Level5Reached, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockUnlocked, HandleEvent);
        }

        private void OnDestroy()
        {
            UnRegisterEvent();
            TSingleton<GuideObjectMgr>.S.RemoveObserver(this);
        }

        /// <summary>
        /// The params are ignored by every case.
        /// </summary>
        private void HandleEvent(int eventId, params object[] param)
        {
            EventID key = (EventID) eventId;

            switch (key)
            {
                // Unlocking a block, or block 1 reaching level 5, switches on auto mode when
                // auto-move is enabled, and starts an idle elevator moving.
                case EventID.OnBlockUnlocked:
                case EventID.OnBlock1Level5Reached:
                    if (IsAutoMoveEnabled())
                    {
                        auto = true;
                        if (m_StateMachine.GetCurrentState == StateEnum.None)
                        {
                            m_StateMachine.SetState(StateEnum.MoveState);
                        }
                    }
                    break;
                // Also recomputes the pickup amount, so a bigger capacity applies even while the
                // elevator is waiting at a floor.
                case EventID.OnElevatorLevelUp:
                    UpdateData();
                    UpdateGetFoodCache();
                    break;
                case EventID.OnBlockFoodChanged:
                    // Applies only in the guide window after the block-worker step is done and
                    // before the elevator-worker step is done. The hidden body is shown again and
                    // OnElevatorShowed is sent through CallWithDelay.
                    if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_CLICK_WORKER_IN_ELEVATOR) && TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_CLICK_WORKER_IN_BLOCK))
                    {
                        m_Body.SetActive(true);
                        this.CallWithDelay(() => { TSingleton<EventSystem>.S.Send(EventID.OnElevatorShowed); }, -1f);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Manual mode only. A tap starts a trip only from None, so taps while the elevator is
        /// moving or waiting do nothing.
        /// </summary>
        private void InitBtn()
        {
            if (!IsAutoMoveEnabled())
            {
                m_Man.GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (m_StateMachine.GetCurrentState == StateEnum.None)
                    {
                        m_StateMachine.SetState(StateEnum.MoveState);
                        SetBlink(false);
                    }
                });
            }
        }

        private bool IsAutoMoveEnabled()
        {
            return TSingleton<GameDataMgr>.S.IsAutoMoveEnabled();
        }

        private void UpdateUI()
        {
            CalcElevatorFillAmount();
            // The bar grows in four steps of 35 units. Example: food 30 of max 100 gives 0.3,
            // ceil(1.2) is 2, so the height is 70; any nonzero load shows at least one step.
            m_FoodAmountImg.rectTransform.SetHeight(Mathf.CeilToInt(m_FillAmount * 4) * 35);
            m_FoodInElevatorText.text = m_Data.GetFoodInElevator().MinifyFormat();
        }


        /// <summary>
        /// Read and written in m_RelatedRoot's local space, the same space as FloorMgr's floor
        /// positions. The setter changes only world y.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return m_RelatedRoot.InverseTransformPoint(transform.position);
            }
            set
            {
                transform.position = new Vector3(transform.position.x, m_RelatedRoot.TransformPoint(value).y,
                    transform.position.z);
            }
        }

        /// <summary>
        /// Kept in the elevator data rather than a field, so the current floor is saved.
        /// </summary>
        public int CurrentFloorIndex
        {
            set
            {
                m_Data.SetCurrentFloorIndex(value);
            }
            
            get { return m_Data.GetCurrentFloorIndex(); }
        }

        public int NextFloorIndex
        {
            set { m_NextIndex = value; }
            get { return m_NextIndex; }
        }

        public float Speed
        {
            get { return m_ElevatorConfig.GetMoveSpeed(); }
        }

        /// <summary>
        /// Called from ElevatorMachine.SetState on every state change, so Init can resume the last
        /// state.
        /// </summary>
        public void SaveState(StateEnum s)
        {
            m_Data.SetState((int)s);
        }

        public void SetBlink(bool show)
        {
        }

        public void ShowProgressImg()
        {
            m_ProgressImg.transform.parent.gameObject.SetActive(true);
        }

        public void HideProgressImg()
        {
            m_ProgressImg.transform.parent.gameObject.SetActive(false);
        }

        public void SetProgress(float f)
        {
            m_ProgressImg.fillAmount = f;
        }

        private void CheckAuto()
        {
            if (IsAutoMoveEnabled())
            {
                auto = true;
            }
        }

        public bool CheckFoodIsFull()
        {
            return m_Data.GetFoodInElevator() >= m_LevelLimitFood;
        }

        public bool CheckElevatorHasFood()
        {
            if (m_Data.GetFoodInElevator() == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Computed on entering the wait state, before CalcWaitTime, and skipped at floor 0, where
        /// food is unloaded rather than taken. The elevator takes the smaller of its free room and
        /// the floor's stash. Example: limit 100, carrying 70, floor holds 50, so it takes 30; if
        /// the floor holds 20, it takes 20. A load already above the limit would give a negative
        /// amount, which is clamped to 0.
        /// </summary>
        public void UpdateGetFoodCache()
        {
            if (CurrentFloorIndex == 0)
                return;
            
            m_LeftFoodCache = m_LevelLimitFood - m_Data.GetFoodInElevator();
            m_FloorFoodCache = TSingleton<FloorMgr>.S.GetFloorStashedFood(CurrentFloorIndex);
            if (m_LeftFoodCache > m_FloorFoodCache)
                m_GetFoodCache = m_FloorFoodCache;
            else
                m_GetFoodCache = m_LevelLimitFood - m_Data.GetFoodInElevator();
            
            if (m_GetFoodCache<0)
            {
                Log.e("food should not be samller than 0");
                m_GetFoodCache = 0;
            }
        }

        /// <summary>
        /// Uses the amount fixed when the wait began. It rereads the floor stash first, so food
        /// added during the wait stays on the floor and only m_GetFoodCache is removed.
        /// </summary>
        public void GetFood()
        {
            m_Data.SetFoodInElevator(m_Data.GetFoodInElevator() + m_GetFoodCache);
            m_FloorFoodCache = TSingleton<FloorMgr>.S.GetFloorStashedFood(CurrentFloorIndex);
            TSingleton<FloorMgr>.S.SetFloorStashedFood(CurrentFloorIndex, m_FloorFoodCache - m_GetFoodCache);
            UpdateUI();
        }

        /// <summary>
        /// Moves the whole load into the stored total at floor 0 and empties the elevator, then
        /// refreshes both the base panel and the elevator bar.
        /// </summary>
        public void StashFood()
        {
            Debug.Log( "send food finish");
            m_Data.SetFoodStashed(m_Data.GetFoodStashed() + m_Data.GetFoodInElevator());
            m_Data.SetFoodInElevator(0);
            m_ElevatorBase.UpdateStashFoodUI();
            UpdateUI();
        }

        /// <summary>
        /// From floor 0 it always heads to floor 1. On an upper floor it goes one floor further
        /// while not full, wrapping to 0 after the last floor, and heads straight to 0 once full.
        /// Example: with 4 floors, a non-full stop at floor 3 gives 4 % 4 = 0. With a single floor
        /// the result stays 0.
        /// </summary>
        public void SetNextIndex()
        {
            int next = CurrentFloorIndex;
            if (CurrentFloorIndex == 0)
            {
                next++;
                next %= TSingleton<FloorMgr>.S.FloorCount();
            }
            else if (!CheckFoodIsFull())
            {
                next++;
                next %= TSingleton<FloorMgr>.S.FloorCount();

            }
            else
            {
                next = 0;
            }

            NextFloorIndex = next;
        }

        public void CalcWaitTime()
        {
            if (CurrentFloorIndex == 0)
            {
                //一楼
                //上去过 电梯拿了一次存储室中的食物 食物变为0 等待时间 = 现在电梯中的食物(已经读满后最多)/电梯承载上限
                //没上去过 等待时间 = 现在电梯中的食物/电梯承载上限 为0
                //相当于电池里装着A 充电（溢出，exp）B 添加食物到存储室 电梯过去读取 等待时间 = A/B
                m_WaitTime = (float)(m_Data.GetFoodInElevator() / m_ElevatorConfig.GetMaxLoad() * m_ElevatorConfig.GetLoadTime());
            }
            else
            {
                // Upper floors wait in proportion to the amount being taken. Example: max load
                // 100, load time 4 s, taking 25, so the wait is 1 s. Taking 0 gives no wait, and
                // the wait state finishes at once.
                m_WaitTime = (float) (m_GetFoodCache / m_ElevatorConfig.GetMaxLoad() *
                                      m_ElevatorConfig.GetLoadTime());
            }
        }

        public float GetElevatorWaitTime
        {
            get { return m_WaitTime; }
        }

        private void CalcElevatorFillAmount()
        {
            m_FillAmount = (float)(m_Data.GetFoodInElevator() / m_ElevatorConfig.GetMaxLoad());
        }

        /// <summary>
        /// The null check covers frames that run before Init creates the machine.
        /// </summary>
        private void Update()
        {
            if (m_StateMachine != null)
                m_StateMachine.MachineUpdate();
        }

        /// <summary>
        /// Hides the elevator until the elevator-worker guide step is done; the OnBlockFoodChanged
        /// handler shows it again during that step.
        /// </summary>
        public void InitObjectByGuideStep()
        {
            if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish(Define.GUIDE_CLICK_WORKER_IN_ELEVATOR))
                m_Body.SetActive(false);
        }

        public void OnGuideStepChanged()
        {

        }
    }
}
