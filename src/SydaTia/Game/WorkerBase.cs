/*
 * Drives a worker's Spine skeleton on a UI canvas: it plays animations on track 0, keeps their
 * speed in step with the game time scale, and hides the skeleton while the subclass reports it out
 * of view. Init must run first, since the animation and speed methods read the skeleton it finds.
 * Update checks visibility every 0.3 s; on hiding, a callback still waiting for an animation to
 * complete runs at once. Subclasses supply positions and movement and use the x-only distance
 * tests here to decide when they have arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Ixberex;
using Spine.Unity;

namespace SydaTia.Game
{
    public class WorkerBase : EventObj
    {
        /// <summary>
        /// While false, PlayAnim does nothing and PlayAnimWithCallback runs its callback at once;
        /// CheckVisible is the only code here that changes it.
        /// </summary>
        protected bool m_IsShowingGraphic = true;

        [SerializeField] protected Image m_ProgressBar;
        [SerializeField] protected GameObject m_ProgressObj;
        protected SkeletonGraphic m_SkeletonGraphic;
        protected Spine.AnimationState m_AnimationState;
        /// <summary>
        /// Callback of the latest PlayAnimWithCallback that has not run yet; PlayAnim clears it.
        /// </summary>
        private Action m_AnimCallback;

        protected RectTransform m_RectTransform;
        /// <summary>
        /// Multiplier on the global time scale; IncreaseSpeed sets it and HandleEvent reapplies it.
        /// </summary>
        protected float m_SpeedScale = 1.0f;

        protected float m_MoveSpeed = 0.5f;
        protected int m_MoveDir = 1;
        protected Transform m_MoveToPos;
        protected Vector3 m_DeltaPos = Vector3.zero;
        protected float m_RandomDeltaPosX = 0;

        protected GameObject m_Box;
        protected Spine.Unity.BoneFollowerGraphic m_BoneFollower;

        protected double m_WaitTime;
        protected double m_TotalWaitTime = 2.0;

        protected Transform m_SpawnPos;
        protected Transform m_TargetPos1;
        protected Transform m_TargetPos2;

        protected override void SetInterestEvent()
        {
            // Only the two time-scale events are handled here; subclasses handle the others in
            // their HandleEvent overrides.
            m_InterestEvents = new int[]
            {
                (int)EGameEvent.OnChangeTimeScale,
                (int)EGameEvent.OnTimeScaleCompleted,
                (int)EGameEvent.OnBlockLevelUp,
                (int)EGameEvent.OnOrderPackReward,
                (int)EventID.OnGroundLevelUp,
            };
        }

        public override void HandleEvent(int eventId, params object[] param)
        {
            if (eventId == (int)EGameEvent.OnChangeTimeScale || eventId == (int)EGameEvent.OnTimeScaleCompleted)
            {
                if (m_SkeletonGraphic != null)
                {
                    // Example: global scale 2 and a click boost of 1 give an animation timeScale
                    // of 2.
                    m_SkeletonGraphic.timeScale = GameConfig.s_TimeScale * m_SpeedScale;
                }
            }
        }

        protected void Init()
        {
            // Expects a SkeletonGraphic in the children; without one the next line throws.
            m_SkeletonGraphic = GetComponentInChildren<SkeletonGraphic>();
            m_AnimationState = m_SkeletonGraphic.AnimationState;
        }

        protected void PlayAnim(string name, bool loop)
        {
            try
            {
                if (m_IsShowingGraphic)
                {
                    if (m_AnimationState == null)
                    {
                        // Fetched again if it was still null, as the skeleton may not have had one
                        // at Init.
                        m_AnimationState = m_SkeletonGraphic.AnimationState;
                    }

                    // Cleared so that hiding the graphic later does not run a callback from an
                    // animation this call replaced.
                    m_AnimCallback = null;
                    m_AnimationState.SetAnimation(0, name, loop);
                }
            }
            catch (Exception ex)
            {
                Log.e("Error in fellowbase PlayAnim:" + ex.ToString() + ex.StackTrace);
            }           
        }

        protected void PlayAnimWithCallback(string name, Action callback)
        {
            if (m_IsShowingGraphic)
            {
                if (m_AnimationState == null)
                {
                    m_AnimationState = m_SkeletonGraphic.AnimationState;
                }
                var track = m_AnimationState.SetAnimation(0, name, false);
                // Complete fires at the end of each loop cycle, and a non-looping entry completes
                // once, so the callback runs once per call. Hiding the graphic before that runs it
                // at once (CheckVisible), since a hidden skeleton does not play on.
                m_AnimCallback = callback;
                track.Complete += (entry) =>
                {
                    m_AnimCallback = null;
                    callback();
                };
            }
            else
            {
                callback();
            }
        }
     
        /// <summary>
        /// Only the x axis counts. randomDeltaX shifts this worker's stopping point. Example:
        /// worker at 3.0, offset 0.2, target 3.6 gives |3.2 - 3.6| = 0.4, which is under 0.5, so it
        /// is near.
        /// </summary>
        protected bool IsNearToTargetPos(Transform targetPos, float randomDeltaX)
        {
            float deltaX = Mathf.Abs(transform.position.x + randomDeltaX - targetPos.position.x);
            return deltaX < 0.5f;
        }

        protected bool IsNearToTargetPos(Vector3 targetPos, float randomDeltaX)
        {
            float deltaX = Mathf.Abs(transform.position.x + randomDeltaX - targetPos.x);
            return deltaX < 0.5f;
        }

        protected virtual bool IsTooFarToTargetPos(Transform targetPos)
        {
            // No random offset here; more than 10 units apart on x counts as too far.
            float deltaX = Mathf.Abs(this.transform.position.x - targetPos.position.x);
            return deltaX > 10f;
        }

        protected void PlayCoinRewardEffect(double coinNum, Vector3 pos)
        {
            var coinReward = TSingleton<UILoader>.S.SpawnCoinReward();
            // Parented to the worker's parent, so the effect does not take on the worker's own
            // position or mirrored scale.
            coinReward.transform.SetParent(transform.parent);
            coinReward.GetComponent<CoinReward>().ShowCoinRewardEffect(pos, coinNum);
        }

        float m_CheckVisibleTime = 0;
        float m_CheckVisibleInterval = 0.3f;

        protected virtual void Update()
        {
            try
            {
                // Exceptions are logged here and not rethrown, so a subclass Update that calls
                // this first still runs its own logic.
                CheckVisible();
            }
            catch (Exception ex)
            {
                Log.e("Error in fellowbase update:" + ex.ToString() + ex.StackTrace);
            }

        }

        public void IncreaseSpeed(bool increase)
        {            
            if (increase) { m_SpeedScale = Define.CLICK_SPEED_SCALE; }
            else { m_SpeedScale = 1f; }

            // Same product as in HandleEvent, so the boost survives later time-scale changes.
            m_SkeletonGraphic.timeScale = GameConfig.s_TimeScale * m_SpeedScale;
        }

        protected virtual bool IsVisible()
        {
            return true;
        }

        void CheckVisible()
        {
            m_CheckVisibleTime += Time.deltaTime;
            // Throttles the check: time is summed each frame and the test runs only after 0.3 s
            // have passed.
            if (m_CheckVisibleTime < m_CheckVisibleInterval)
            {
                return;
            }
            m_CheckVisibleTime = 0;

            var isVisible = IsVisible();

            if (isVisible)
            {
                if (!m_IsShowingGraphic)
                {
                    m_SkeletonGraphic.gameObject.SetActive(true);
                    m_IsShowingGraphic = true;
                }
            }
            else
            {
                if (m_IsShowingGraphic)
                {
                    m_SkeletonGraphic.gameObject.SetActive(false);
                    m_IsShowingGraphic = false;
                    if (m_AnimCallback != null)
                    {
                        Action callback = m_AnimCallback;
                        // Cleared before invoking, so this callback runs only once from here.
                        m_AnimCallback = null;
                        callback();
                    }
                }
            }
        }        
    }
}
