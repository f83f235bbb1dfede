/*
 * Runs the ground area of a level: it builds the ground data, spawns one worker per crew slot into
 * the view, and keeps the level text, upgrade arrow and upgrade button sprite in step with the
 * coin balance. After the constructor, Init must run once; it loads the sprites, wires the
 * buttons, draws the first UI state, spawns workers and subscribes to events and guide changes.
 * From then on HandleEvent drives refreshes: a level-up refreshes the UI and tops up workers, a
 * coin change refreshes the UI, and guide-related events show the workers or the upgrade button.
 * Update runs every frame, and Release undoes the subscriptions Init made.
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace SydaTia.Game
{
    public class GroundController : IEntityController, IGuideObserver
    {
        #region field

        private GroundData m_GroundData;
        private GroundView m_GroundView;
        private PlayerInfoData m_PlayerInfoData;
        //*****注意 ！！ 这个列表里的worker的顺序应该与排队顺序一致
        private List<WorkerOnGround> m_WorkerList = new List<WorkerOnGround>();
        private Sprite m_EnableSprite;
        private Sprite m_DisableSprite;
        /// <summary>
        /// Tracks which sprite the upgrade button was last given. It starts true, so the enable
        /// sprite is assigned only after a switch from disabled, and an affordable first refresh
        /// keeps the button's existing sprite.
        /// </summary>
        private bool m_UpgradeBtnImageState = true;
        #endregion field
        
        #region property
        public GroundData GroundData
        {
            get { return m_GroundData; }
        }

        public GroundView GroundView
        {
            get { return m_GroundView; }
        }
        #endregion
        public GroundController(GroundView groundView)
        {
            m_GroundView = groundView;
            m_GroundData = new GroundData();
            m_PlayerInfoData = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            m_GroundData.Init();
        }

        public void Init()
        {
            m_EnableSprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn");
            m_DisableSprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn_unable");

            // Tapping the background sets every worker moving, but only while the workers' parent
            // is active; while the guide hides it, taps do nothing.
            m_GroundView.BtnBg.onClick.AddListener(() =>
            {
                if (m_GroundView.FellowParent.gameObject.activeSelf)
                {
                    foreach (var worker in m_WorkerList)
                    {
                        worker.StartMove();
                    }
                }
            });

            m_GroundView.BtnUpgrade.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
                // 打开升级面板
                UIMgr.S.OpenTopPanel(UIID.PopGroundUpgradePanel, null, m_GroundData);
            });


            // This must come after the two sprite loads above, because it may assign
            // m_DisableSprite on the first call.
            RefreshLevelUpUI();
            SpawnWorkers();
            m_GroundView.TextLevelTitle.text = TSingleton<LanuageHelper>.S.level;

            // Subscriptions start here and last until Release is called; without Release,
            // HandleEvent keeps firing for this controller.
            RegisterEvent();

            TSingleton<GuideObjectMgr>.S.AddObserver(this);
        }

        void RegisterEvent()
        {
            EventSystem.S.Register(EventID.OnGroundLevelUp, HandleEvent);
            EventSystem.S.Register(EventID.OnAddCoinNum, HandleEvent);
            EventSystem.S.Register(EventID.OnElevatorStartSendFoodToGround, HandleEvent);
            EventSystem.S.Register(EventID.OnBlockUpgraded, HandleEvent);
        }

        void UnregisterEvent()
        {
            EventSystem.S.UnRegister(EventID.OnGroundLevelUp, HandleEvent);
            EventSystem.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
            EventSystem.S.UnRegister(EventID.OnElevatorStartSendFoodToGround, HandleEvent);
            EventSystem.S.UnRegister(EventID.OnBlockUpgraded, HandleEvent);
        }

        /// <summary>
        /// Spawns as many workers as the crew count for the current level, e.g. 3 for a level whose
        /// crew count is 3. Each one starts at the spawn point's anchoredPosition3D under
        /// FellowParent, gets the spawn, food and king points plus this controller, and is appended
        /// in spawn order.
        /// </summary>
        void SpawnWorkers()
        {
            var workerCnt = m_GroundData.GetCrewCount();
            for (int i = 0; i < workerCnt; i++)
            {
                var go = SpawnSingleWorker(m_GroundView.FellowSpawnPos.GetComponent<RectTransform>().anchoredPosition3D,
                    m_GroundView.FellowParent);
                var worker = go.GetComponent<WorkerOnGround>();
                worker.Init(m_GroundView.FellowSpawnPos, m_GroundView.FoodPos, m_GroundView.KingPos, this);
                m_WorkerList.Add(worker);
            }
        }

        GameObject SpawnSingleWorker(Vector3 spawnPos, Transform parent)
        {
            return FellowSpawnerMgr.S.SpawnCookFellowInTopFloor(spawnPos, parent);
        }

        /// <summary>
        /// Spawns only the gap between the level's crew count and the workers already listed. For
        /// example, a crew count that goes from 2 to 3 with 2 workers listed adds one. If the count
        /// is equal or lower, no worker is added or removed. Every worker, old and new, is then
        /// asked to CheckMove.
        /// </summary>
        void SpawnWorkerWhenUpgrade()
        {
            int workCntNow = m_GroundData.GetCrewCount();
            int workCntOnGround = m_WorkerList.Count;
            var cnt = workCntNow - workCntOnGround;
            if (cnt > 0)
            {
                for (int i = 0; i < cnt; i++)
                {
                    var go = SpawnSingleWorker(
                        m_GroundView.FellowSpawnPos.GetComponent<RectTransform>().anchoredPosition3D,
                        m_GroundView.FellowParent);
                    var worker = go.GetComponent<WorkerOnGround>();
                    worker.Init(m_GroundView.FellowSpawnPos, m_GroundView.FoodPos, m_GroundView.KingPos, this);
                    m_WorkerList.Add(worker);
                }
            }

            foreach (var worker in m_WorkerList)
            {
                worker.CheckMove();
            }
        }

        /// <summary>
        /// Writes the level number and shows the arrow only when coins cover the upgrade cost. The
        /// sprite is written only when the affordable state flips, so the frequent coin-change
        /// refreshes leave it alone.
        /// </summary>
        private void RefreshLevelUpUI()
        {
            var curLevel = m_GroundData.GroundLevel;
            m_GroundView.TextLevel.text = curLevel.ToString();
            if (CanUpgrade())
            {
                m_GroundView.ArrowImg.gameObject.SetActive(true);
                if (!m_UpgradeBtnImageState)
                {
                    m_GroundView.BtnUpgrade.GetComponent<Image>().sprite = m_EnableSprite;
                }

                m_UpgradeBtnImageState = true;
            }
            else
            {
                m_GroundView.ArrowImg.gameObject.SetActive(false);

                if (m_UpgradeBtnImageState)
                {
                    m_GroundView.BtnUpgrade.GetComponent<Image>().sprite = m_DisableSprite;
                }

                m_UpgradeBtnImageState = false;
            }
        }


        int GetCurLevel()
        {
            return m_GroundData.GroundLevel;
        }

        /// <summary>
        /// Raises the level by one. GroundData then sends OnGroundLevelUp, which comes back through
        /// HandleEvent to refresh the UI and spawn any new workers.
        /// </summary>
        public void OnUpgrade()
        {
            m_GroundData.OnUpgrade(1);
        }

        public bool IsWorkerAutoMoveEnabled()
        {
            return TSingleton<GameDataMgr>.S.IsAutoMoveEnabled();
        }

        #region private method

        /// <summary>
        /// An equal balance counts as affordable, e.g. 100 coins against a cost of 100 returns
        /// true.
        /// </summary>
        bool CanUpgrade()
        {
            return m_PlayerInfoData.GetCoinNum() >= m_GroundData.GetUpgradeCost();
        }

        #region event

        /// <summary>
        /// The event parameters are not read; each case acts on current state only.
        /// </summary>
        void HandleEvent(int eventId, params object[] param)
        {
            switch ((EventID) eventId)
            {
                case EventID.OnGroundLevelUp:
                    RefreshLevelUpUI();
                    SpawnWorkerWhenUpgrade();
                    break;
                case EventID.OnAddCoinNum:
                    RefreshLevelUpUI();
                    break;
                case EventID.OnElevatorStartSendFoodToGround:
                    // Shows the workers only in the guide window after ElevatorMoveTutorial is
                    // finished and before WorkFirst is finished. Outside that window this event
                    // changes nothing.
                    if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int) GuideStep.WorkFirst)
                        && TMonoSingleton<GuideMgr>.S.IsGuideFinish((int) GuideStep.ElevatorMoveTutorial))
                    {
                        m_GroundView.FellowParent.gameObject.SetActive(true);
                        // The view's MonoBehaviour hosts the delayed call, so OnGroundWorkerShowed
                        // is sent after the workers become visible rather than in the same step.
                        m_GroundView.GetComponent<MonoBehaviour>().CallWithDelay(() =>
                        {
                            //发个消息通知，让教学信息飞一会儿
                            EventSystem.S.Send(EventID.OnGroundWorkerShowed);
                        });
                    }

                    break;
                case EventID.OnBlockUpgraded:
                    SetObjByGuideStep();
                    break;
            }
        }

        #endregion event

        #endregion

        public void Release()
        {
            UnregisterEvent();
            TSingleton<GuideObjectMgr>.S.RemoveObserver(this);
        }

        /// <summary>
        /// Shows the income effect while the ad boost time is above zero. SetActive is called only
        /// when the effect's state differs from that condition.
        /// </summary>
        public void Update()
        {
            if (m_GroundView.AdIncreaseIncomeEffect.activeSelf != (m_PlayerInfoData.GetAdBoostTime() > 0f))
            {
                m_GroundView.AdIncreaseIncomeEffect.SetActive(m_PlayerInfoData.GetAdBoostTime() > 0f);
            }
        }

        /// <summary>
        /// Hides the workers' parent until the WorkFirst guide step is finished. Within this class,
        /// only the elevator event case in HandleEvent shows it again.
        /// </summary>
        public void InitObjectByGuideStep()
        {
            if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int) GuideStep.WorkFirst))
            {
                m_GroundView.FellowParent.gameObject.SetActive(false);
            }

            SetObjByGuideStep();
        }

        public void OnGuideStepChanged()
        {
            SetObjByGuideStep();

        }

        /// <summary>
        /// Acts only in the first area; elsewhere the upgrade button is left as it is. The button
        /// stays hidden until ElevatorUpgradeTutorial is finished and block 1 reaches
        /// Define.SHOW_UPGRADE_BTN_LEVEL. With the guide finished but block 1 one level short, it
        /// stays hidden.
        /// </summary>
        void SetObjByGuideStep()
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea())
            {
                if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int) GuideStep.ElevatorUpgradeTutorial)
                    || TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1).level < Define.SHOW_UPGRADE_BTN_LEVEL)
                {
                    m_GroundView.BtnUpgrade.gameObject.SetActive(false);
                }
                else
                {
                    m_GroundView.BtnUpgrade.gameObject.SetActive(true);
                }
            }
        }
    }
}
