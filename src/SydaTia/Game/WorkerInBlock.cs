/*
 * Runs a worker in a block through a loop. It walks to m_TargetPos2, then waits the block's load
 * time with a progress bar. It then carries a box to m_TargetPos1 and pays the block's income
 * there. After paying, it starts again if auto-move is enabled; otherwise it idles in State.None
 * until StartMove or CheckMove. Init sets the block data, targets and random speed and offset.
 * Start reads that data and the skeleton, so Init must have run by then. Update advances the
 * current state each frame, and SetState picks the target and animation for each state. A level-up
 * event for the same block refreshes income and load time.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class WorkerInBlock : WorkerBase
    {
        /// <summary>
        /// Also the order of the loop: MoveToCookerPos, Wait, MoveToFoodContainerPos, then
        /// MoveToCookerPos again, or None when auto-move is off.
        /// </summary>
        public enum State
        {
            None,
            MoveToCookerPos,
            Wait,
            MoveToFoodContainerPos,
        }

        protected WorldData.BlockItemData m_BlockItemData;
        protected BlockContent m_BlockContent;

        /// <summary>
        /// Income cached from the block data, paid once per trip by PickFood.
        /// </summary>
        private double m_Income;

        State m_State;

        public void Init(BlockContent blockContent, Transform spawnPos, Transform carPos, Transform shipPos)
        {
            // The base Init runs first so SetState below can play animations on the skeleton.
            Init();
            if (blockContent != null)
            {
                m_BlockContent = blockContent;
                m_BlockItemData = blockContent.BlockItemData;
            }

            m_SpawnPos = spawnPos;
            m_TargetPos1 = carPos;
            m_TargetPos2 = shipPos;

            // RefreshLoadTime reads m_BlockItemData, which only a non-null blockContent sets.
            RefreshLoadTime();
            // Base speed 0.5 becomes 0.4 to 0.6, and the stop offset is up to 0.2 either way, so
            // workers in one block spread out.
            m_MoveSpeed += Random.Range(-0.1f, 0.1f);
            m_RandomDeltaPosX = Random.Range(-0.2f, 0.2f);
            UpdateIncome();

            if (IsAutoMoveEnabled())
            {
                SetState(State.MoveToCookerPos);
            }
            else
            {
                SetState(State.None);
            }
            ShowProgressObj(false);

            if (IsAutoMoveEnabled())
            {
                StartMove();
            }
        }

        void RefreshLoadTime()
        {
            m_TotalWaitTime = m_BlockItemData.GetLoadTime();
        }

        void Start()
        {
            // Looks up the child path SkeletonGraphic/Box; a missing child throws here.
            m_Box = transform.Find("SkeletonGraphic").Find("Box").gameObject;
            // The box follows the skeleton's "food" bone, so it moves with the walking animation.
            m_BoneFollower = m_Box.AddComponent<Spine.Unity.BoneFollowerGraphic>();
            m_BoneFollower.skeletonGraphic = m_SkeletonGraphic;
            m_BoneFollower.SetBone("food");
            Image boxImage = m_Box.GetComponentInChildren<Image>();

            TSingleton<SpriteLoader>.S.ResetImageSprite(m_BlockItemData.GetFoodImageName(), boxImage);

            // Hidden until the wait ends; Update shows it when the worker sets off for
            // m_TargetPos1.
            EnableBox(false);
        }

        void EnableBox(bool enable)
        {
            if (m_Box != null)
            {
                m_Box.SetActive(enable);
            }
        }

        protected override void Update()
        {
            base.Update();

            // Stays null until the first moving state sets a target, so an idle new worker does
            // nothing here.
            if (m_MoveToPos == null) { return; }

            if (m_State == State.MoveToCookerPos)
            {
                bool isNear = IsNearToTargetPos(m_MoveToPos, m_RandomDeltaPosX);
                if (isNear)
                {
                    SetState(State.Wait);
                }
                else
                {
                    // Movement is along x only and ignores m_SpeedScale. Example: direction -1,
                    // speed 0.5 and a 0.02 s frame move it by -0.01.
                    m_DeltaPos.x = m_MoveDir * GetMoveSpeed() * Time.deltaTime;
                    transform.position += m_DeltaPos;
                }

                // Facing is set again only while more than 10 units away.
                if (IsTooFarToTargetPos(m_MoveToPos))
                {
                    SetPlayerFaceDirection(m_MoveToPos.position.x);
                }
            }
            else if (m_State == State.MoveToFoodContainerPos)
            {
                bool isNear = IsNearToTargetPos(m_MoveToPos, m_RandomDeltaPosX);
                if (isNear)
                {
                    if (IsAutoMoveEnabled())
                    {
                        SetState(State.MoveToCookerPos);
                    }
                    else
                    {
                        SetState(State.None);
                    }
                    // The state changes before paying, so the next frame does not pay again at the
                    // same spot.
                    PickFood();
                }
                else
                {
                    m_DeltaPos.x = m_MoveDir * GetMoveSpeed() * Time.deltaTime;
                    transform.position += m_DeltaPos;
                }

                if (IsTooFarToTargetPos(m_MoveToPos))
                {
                    SetPlayerFaceDirection(m_MoveToPos.position.x);
                }
            }
            else if (m_State == State.Wait)
            {
                // The wait is timed with Time.deltaTime. Example: with a total of 2.0 s, the bar
                // is half full after 1.0 s.
                m_WaitTime += Time.deltaTime;
                UpdateProgressBar();
                if (m_WaitTime >= m_TotalWaitTime)
                {
                    SetState(State.MoveToFoodContainerPos);
                    // Reset so the next wait starts from zero.
                    m_WaitTime = 0;
                    ShowProgressObj(false);
                    EnableBox(true);
                }
            }
        }

        float GetMoveSpeed()
        {
            return m_MoveSpeed;
        }

        void SetState(State state)
        {
            switch (state)
            {
                case State.None:
                    {
                        EnableBox(false);
                        PlayAnim(Define.ANIM_COMMON_IDLE1, true);
                        break;
                    }
                case State.MoveToCookerPos:
                    {
                        m_MoveToPos = m_TargetPos2;
                        PlayAnim(Define.ANIM_COMMON_WALK, true);
                        SetPlayerFaceDirection(m_MoveToPos.position.x);
                        EnableBox(false);
                        break;
                    }
                case State.Wait:
                    {
                        // While hidden, the worker still waits the full time but shows no idle
                        // animation or bar.
                        if (m_IsShowingGraphic)
                        {
                            PlayAnim(Define.ANIM_COMMON_IDLE1, true);
                            // The progress bar shows only when the block has exactly one worker.
                            if (m_BlockContent.GetFellowCount() == 1)
                            {
                                ShowProgressObj(true);
                            }
                        }
                        break;
                    }
                case State.MoveToFoodContainerPos:
                    {
                        m_MoveToPos = m_TargetPos1;
                        PlayAnim(Define.ANIM_COMMON_WALK, true);
                        SetPlayerFaceDirection(m_MoveToPos.position.x);
                        break;
                    }
            }

            // Stored after the switch, so a case cannot read the new state from m_State.
            m_State = state;
        }

        void SetPlayerFaceDirection(float targetPosX)
        {
            if (targetPosX > transform.position.x)
            {
                m_MoveDir = 1;
                // Heading right mirrors the worker with x scale -1; a target at the same x or to
                // the left uses scale 1 and direction -1.
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                m_MoveDir = -1;
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        private bool IsAutoMoveEnabled()
        {
            // A global setting, not one per block.
            return TSingleton<GameDataMgr>.S.IsAutoMoveEnabled();
        }

        /// <summary>
        /// Starts a trip from idle whether or not auto-move is on; CheckMove starts one only when
        /// it is on.
        /// </summary>
        public void StartMove()
        {
            if (m_State == State.None)
            {
                SetState(State.MoveToCookerPos);
            }
        }

        public void CheckMove()
        {
            if (IsAutoMoveEnabled() && m_State == State.None)
            {
                SetState(State.MoveToCookerPos);
            }
        }

        void ShowProgressObj(bool show)
        {
            m_ProgressObj.SetActive(show);
        }

        void UpdateProgressBar()
        {
            var progress = (float)(m_WaitTime / m_TotalWaitTime);
            // Clamped because the last frame of a wait can push the time past the total.
            progress = Mathf.Clamp01(progress);
            m_ProgressBar.fillAmount = progress;
        }

        protected void PickFood()
        {
            if (m_BlockContent != null)
            {
                m_BlockContent.OnGetMoney(m_Income);
            }
        }

        public override void HandleEvent(int eventId, params object[] param)
        {
            base.HandleEvent(eventId, param);
            if (eventId == (int)EGameEvent.OnBlockLevelUp)
            {
                // param[0] must be the levelled block's BlockItemData; only a matching blockId
                // refreshes.
                if (m_BlockItemData == null) { return; }
                var refreshedBlockItemData = (WorldData.BlockItemData)param[0];
                if (refreshedBlockItemData.blockId == m_BlockItemData.blockId)
                {
                    UpdateIncome();
                    // A wait in progress keeps its elapsed time and now runs against the new
                    // total.
                    RefreshLoadTime();
                }
            }
        }

        void UpdateIncome()
        {
            if (m_BlockItemData != null)
            {
                m_Income = m_BlockItemData.GetIncome();
            }
        }

        protected override bool IsVisible()
        {
            // Delegates to the block, so the skeleton hides when the block's item does.
            return m_BlockContent.IsItemVisible();
        }
    }
}
