/*
 * Runs one ground worker's loop between a food container and the king. It walks to the food, waits
 * while loading, takes food from the area's elevator stash, walks to the king, waits while
 * unloading, then pays coins and either starts over or idles. Update drives the loop from the
 * private State value. SetState does each state's entry work before storing the new value, so code
 * it calls still sees the previous state. Init must run first with the three target transforms and
 * the ground controller. The controller's auto-move setting decides whether the worker loops by
 * itself or waits in None for StartMove or CheckMove.
 */
namespace SydaTia.Game
{
	using UnityEngine;
	using UnityEngine.UI;
	using Spine.Unity;
	using Ixberex;
	using TMPro;

	public class WorkerOnGround : WorkerBase
	{
		/// <summary>
		/// Values are listed in the order of one trip; None is the idle stop between trips when
		/// auto-move is off.
		/// </summary>
		public enum State
		{
			None = 0,
			MoveToFoodContainer,
			WaitToPickFood,
			MoveToKing,
			WaitToFeedKing,
		}
		[SerializeField]
		private GameObject m_MoneyObj;
		[SerializeField]
		private Text m_MoneyText;

		/// <summary>
		/// Amount carried on the current trip; set in PickFood and zeroed after FeedKingFood pays
		/// it out.
		/// </summary>
		private double m_PickedFood;
		/// <summary>
		/// Carrying capacity; it also scales the load and unload waits, and is reloaded on
		/// OnGroundLevelUp.
		/// </summary>
		private double m_MaxFoodCount;

		private GroundController m_GroundController;

		private State m_State;

		/// <summary>
		/// Offset added to the worker's anchored position where the coin effect spawns.
		/// </summary>
		private Vector3 m_RewardEffectSpawnDeltaPos = new Vector3(0f, 20f, 0f);
		/// <summary>
		/// Gates ShowMoneyObj; while false, the money label keeps whatever visibility it had.
		/// </summary>
		private bool m_ShouldShowMoneyNum = true;

		/// <summary>
		/// Calls the base Init before setting targets and speed, which later steps depend on.
		/// </summary>
		public void Init(Transform spawnPos, Transform foodPos, Transform kingPos, GroundController groundController)
		{
			Init();

			m_GroundController = groundController;

			m_SpawnPos = spawnPos;
			m_TargetPos1 = foodPos;
			m_TargetPos2 = kingPos;

			m_MoveSpeed = m_GroundController.GroundData.GetMoveSpeed();
			// Speed is jittered by up to 0.1 and the stop point by up to 0.2, so workers walk and
			// stop slightly apart.
			m_MoveSpeed += Random.Range(-0.1f, 0.1f);

			m_RandomDeltaPosX = Random.Range(-0.2f, 0.2f);

			// Only a starting value; each wait recomputes it in RefreshWaitTime.
			m_TotalWaitTime = m_GroundController.GroundData.GetLoadTime();
			m_MaxFoodCount = m_GroundController.GroundData.GetMaxLoad();

			ShowProgressObj(false);

			InitState();
		}

		private void InitState()
		{
			if (IsAutoMoveEnabled())
			{
				SetState(State.MoveToFoodContainer);
			}
			else
			{
				SetState(State.None);
			}
		}

		public void SetShowMoneyObj()
		{
			m_ShouldShowMoneyNum = true;
		}

		/// <summary>
		/// 控制数字是否显示
		/// </summary>
		/// <param name="show"></param>
		private void ShowMoneyObj(bool show)
		{
			if (m_ShouldShowMoneyNum)
			{
				m_MoneyObj.SetActive(show);
			}
		}

		/// <summary>
		/// A ground level-up reloads capacity from the config row named by the first event
		/// argument. A block upgrade may restart an idle worker through CheckMove.
		/// </summary>
		public override void HandleEvent(int eventId, params object[] param)
		{
			base.HandleEvent(eventId, param);

			switch ((EventID)eventId)
			{
				case EventID.OnGroundLevelUp:
					m_MaxFoodCount = TDTransportConfigTable.GetData((int)param[0]).GetMaxLoad();
					break;
				case EventID.OnBlockUpgraded:
					CheckMove();
					break;
			}
		}

		/// <summary>
		/// Attaches a follower so the food box child tracks the skeleton's "food" bone, and hides
		/// the box until a wait begins.
		/// </summary>
		private void Start()
		{
			m_Box = transform.Find("SkeletonGraphic").Find("Box").gameObject;
			m_BoneFollower = m_Box.AddComponent<BoneFollowerGraphic>();
			m_BoneFollower.skeletonGraphic = m_SkeletonGraphic;
			m_BoneFollower.SetBone("food");
			EnableBox(false);
		}

		private void RefreshWaitTime()
		{
			// m_State is still the previous state here, so MoveToKing means the worker is unloading.
			double curFoodCount = m_State == State.MoveToKing ? m_PickedFood : CanPickedFoodCount();
			// The wait scales with the load: capacity 100, 40 units and a load time of 4 seconds
			// give 40 / 100 * 4 = 1.6 seconds.
			m_TotalWaitTime = curFoodCount / m_MaxFoodCount * (m_GroundController.GroundData.GetLoadTime());
		}

		private void EnableBox(bool enable)
		{
			if (m_Box != null)
			{
				m_Box.SetActive(enable);
			}
		}

		protected override void Update()
		{
			base.Update();

			// Until a target is set by entering a move state, the worker does nothing here.
			if (m_MoveToPos == null)
			{
				return;
			}

			if (m_State == State.MoveToFoodContainer)
			{
				// Arrival is tested with this worker's random offset; until then it steps along
				// m_MoveDir at its speed each frame.
				bool isNear = IsNearToTargetPos(m_MoveToPos, m_RandomDeltaPosX);
				if (isNear)
				{
					SetState(State.WaitToPickFood);
				}
				else
				{
					m_DeltaPos.x = m_MoveDir * GetMoveSpeed() * Time.deltaTime;
					transform.position += m_DeltaPos;
				}

				// Facing is re-aimed only when far from the target, for example after
				// overshooting.
				if (IsTooFarToTargetPos(m_MoveToPos))
				{
					SetPlayerFaceDirection(m_MoveToPos.position.x);
				}
			}
			else if (m_State == State.MoveToKing)
			{
				bool isNear = IsNearToTargetPos(m_MoveToPos, m_RandomDeltaPosX);
				if (isNear)
				{
					SetState(State.WaitToFeedKing);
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
			else if (m_State == State.WaitToPickFood)
			{
				m_WaitTime += Time.deltaTime;

				UpdateProgressBar();

				// When loading ends, entering MoveToKing takes the food from the stash, and the
				// timer is reset for the unload wait.
				if (m_WaitTime >= m_TotalWaitTime)
				{
					ShowProgressObj(false);
					SetState(State.MoveToKing);
					m_WaitTime = 0;
				}
			}
			else if (m_State == State.WaitToFeedKing)
			{
				m_WaitTime += Time.deltaTime;

				UpdateProgressBar();

				// The next state is set before paying out; that does not touch m_PickedFood, so
				// FeedKingFood still pays the full carried amount.
				if (m_WaitTime >= m_TotalWaitTime)
				{
					if (IsAutoMoveEnabled())
					{
						SetState(State.MoveToFoodContainer);
					}
					else
					{
						SetState(State.None);
					}

					m_WaitTime = 0;
					ShowProgressObj(false);
					ShowMoneyObj(false);

					// Fetched lazily because FeedKingFood reads its anchored position to place the
					// coin effect.
					if (m_RectTransform == null)
					{
						m_RectTransform = GetComponent<RectTransform>();
					}

					FeedKingFood();
				}
			}
		}

		private float GetMoveSpeed()
		{
			return m_MoveSpeed;
		}

		/// <summary>
		/// Entry work for the new state runs first; m_State is assigned only at the end.
		/// </summary>
		private void SetState(State state)
		{
			switch (state)
			{
				case State.None:
					EnableBox(false);
					PlayAnim(Define.ANIM_COMMON_IDLE1, true);
					break;
				case State.MoveToFoodContainer:
					m_MoveToPos = m_TargetPos1;
					PlayAnim(Define.ANIM_COMMON_WALK, true);
					SetPlayerFaceDirection(m_MoveToPos.position.x);
					EnableBox(false);
					break;
				case State.WaitToPickFood:
				case State.WaitToFeedKing:
					// Both waits share one timer: the load wait is computed from the current stash,
					// the unload wait from the food carried.
					RefreshWaitTime();
					// The wait time is refreshed even when no graphic is showing; only the
					// animation, progress bar and box depend on it.
					if (m_IsShowingGraphic)
					{
						PlayAnim(Define.ANIM_COMMON_IDLE1, true);
						ShowProgressObj(true);
						EnableBox(true);
					}
					break;
				case State.MoveToKing:
					m_MoveToPos = m_TargetPos2;
					// Food leaves the stash here, when the worker sets off for the king. The money
					// label appears only when something was picked.
					PickFood();
					PlayAnim(Define.ANIM_COMMON_WALK, true);
					SetPlayerFaceDirection(m_MoveToPos.position.x);
					if (m_PickedFood > 0)
					{
						ShowMoneyObj(true);
					}
					break;
				default:
					break;
			}

			m_State = state;
		}

		/// <summary>
		/// Facing right flips the skeleton with a negative X scale and sets direction +1; an equal
		/// x counts as facing left.
		/// </summary>
		private void SetPlayerFaceDirection(float targetPosX)
		{
			if (targetPosX > transform.position.x)
			{
				m_MoveDir = 1;
				m_SkeletonGraphic.transform.localScale = new Vector3(-0.65f, 0.65f, 1.0f);
			}
			else
			{
				m_MoveDir = -1;
				m_SkeletonGraphic.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
			}
		}

		private bool IsAutoMoveEnabled()
		{
			return m_GroundController.IsWorkerAutoMoveEnabled();
		}

		/// <summary>
		/// Restarts only from None; unlike CheckMove, it ignores the auto-move setting.
		/// </summary>
		public void StartMove()
		{
			if (m_State == State.None)
			{
				SetState(State.MoveToFoodContainer);
			}
		}

		public void CheckMove()
		{
			if (IsAutoMoveEnabled() && m_State == State.None)
			{
				SetState(State.MoveToFoodContainer);
			}
		}

		private void ShowProgressObj(bool show)
		{
			m_ProgressObj.SetActive(show);
		}

		/// <summary>
		/// 更新倒计时进度条
		/// </summary>
		private void UpdateProgressBar()
		{
			// Fill is elapsed over total, clamped to 0..1; 1.2 seconds of 1.6 gives 0.75.
			float fillAmount = (float)(m_WaitTime / m_TotalWaitTime);
			fillAmount = Mathf.Clamp01(fillAmount);

			m_ProgressBar.fillAmount = fillAmount;
		}

		/// <summary>
		/// Returns the smaller of the stash and capacity: capacity 50 with 80 stashed gives 50, and
		/// with 30 stashed gives 30.
		/// </summary>
		private double CanPickedFoodCount()
		{
			// 箱子中所有食物足够当前WorkerOnGround携带，直接携带完所有食物
			if (TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().elevatorData.GetFoodStashed() >= m_MaxFoodCount)
			{
				return m_MaxFoodCount;
			}

			// 箱子中所有食物不够当前WorkerOnGround携带，携带所有食物
			return TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().elevatorData.GetFoodStashed();
		}

		/// <summary>
		/// Removes the picked amount from the stash by adding its negative, and shows it on the
		/// money label.
		/// </summary>
		private void PickFood()
		{
			double foodCount = CanPickedFoodCount();

			m_PickedFood = foodCount;
			TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().elevatorData.AddFoodStashed(-foodCount);

			m_MoneyText.text = StringHelper.MinifyFormat(foodCount);
		}

		/// <summary>
		/// Coins are food times the inventory boost rate, doubled while ad boost time remains and
		/// doubled again under onlineAlways2X. For example, 100 food at rate 1.5 with both
		/// doublings gives 600. The effect and OnFoodSentToRobot happen only for a positive payout.
		/// </summary>
		private void FeedKingFood()
		{
			bool has2xFoodBonus = TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetAdBoostTime() > 0;
			double double2xFoodBonus = has2xFoodBonus ? 2 : 1;
			int onlineAlways2xBonus = TSingleton<GameDataMgr>.S.GetGameData().onlineAlways2X ? 2 : 1;
			double totalRewardCoin = m_PickedFood * TSingleton<GameDataMgr>.S.GetInventoryData().GetAllBoostRate() * double2xFoodBonus * onlineAlways2xBonus;
			TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(totalRewardCoin);

			// 金币飞出效果
			if (totalRewardCoin > 0)
			{
				PlayCoinRewardEffect(totalRewardCoin, (m_RectTransform.anchoredPosition3D + m_RewardEffectSpawnDeltaPos));
				TSingleton<EventSystem>.S.Send(EventID.OnFoodSentToRobot);
			}

			m_PickedFood = 0;
		}
	}
}
