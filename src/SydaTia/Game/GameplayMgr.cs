/*
 * Drives game start-up and the play-time clock. InitGameplay runs a coroutine that initializes
 * data, config, input, UI and other managers in a fixed order, sending four 0.2 load-progress
 * steps. It then closes the logo panel and invokes the callback. A last-play timestamp is saved
 * every minute and on pause changes. On resume, the gap since that stamp becomes offline time,
 * which is taken off ad boost time and may open an offline-reward panel, while a one-second timer
 * keeps counting ad boost time down.
 */
using Ixberex;
using UnityEngine;
using System.Collections;
using System;
namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {

        #region Variables
        [SerializeField]
        Transform m_EntityRoot;

        #endregion

        /// <summary>
        /// Handle of the per-minute timer that saves the last-play time.
        /// </summary>
        int m_GameplayTimer;
        /// <summary>
        /// Starts at -1, before any timer exists. StartTimeRecord cancels the previous per-second
        /// timer through this handle before posting a new one.
        /// </summary>
        private int m_GameplayTimerSec = -1;
        public int watchSuperUPAdCount;
        public int notWatchSuperUPAdCount;
        public int upgradeClickCount;
        /// <summary>
        /// Seconds between the stored last-play time and the latest CheckTimeReward.
        /// </summary>
        public int offlineTime;

        private int m_SuperUpInterval;
        public bool isAdPause;

        public void InitGameplay(Action callback)
        {
            StartCoroutine(Init(callback));
        }

        IEnumerator Init(Action callback)
        {
            //先初始化Data
            TSingleton<GameDataMgr>.S.Init();
            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);

            // Each yield gives up one frame, so the loading bar can show the progress step sent
            // just before it.
            yield return null;

            //游戏Config初始化
            TSingleton<GameConfig>.S.Init();
            TMonoSingleton<EffectMgr>.S.Init();
            TSingleton<InputMgr>.S.Init();

            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;
            TSingleton<UILoader>.S.Init();

            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);

            yield return null;

            TSingleton<FellowSpawnerMgr>.S.Init();

            TMonoSingleton<AudioMgr>.S.OnSingletonInit();

            TSingleton<GameDataMgr>.S.SetDataByVersion();

            // Pause, focus and quit events are only handled once Init has reached this point.
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationQuit, ApplicationQuit);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnGamePauseChange);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnGameFocusChange);

            //初始化语言
            TSingleton<I18Mgr>.S.SwitchLanguage(SystemLanguage.English);


            GameMgr.S.StartGuide();

            TSingleton<GuideObjectMgr>.S.Init();
            TSingleton<LanuageHelper>.S.Init();

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MainGamePanel);
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TopPanel);

            //伤害飘字
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.PropertyShowPanel);
            // CheckTimeReward must run before StartTimeRecord, which overwrites the stored
            // last-play time. In the reverse order the offline gap would read as about zero.
            CheckTimeReward();
            StartTimeRecord();
            m_SuperUpInterval = Define.FREE_UPGRADE_TIME_COUNTER;

            TSingleton<CustomEventHelper>.S.Init();

            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;

            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.LogoPanel);
            // The callback runs only after every stage above has finished.
            callback();
        }

        public void StartTimeRecord()
        {
            // Stamps the time at once, then every 60 seconds through the timer.
            OnGameTimeRecord(0);
            m_GameplayTimer = Timer.S.Post2Really(OnGameTimeRecord, 60, -1);
            Timer.S.Cancel(m_GameplayTimerSec);
            m_GameplayTimerSec = Timer.S.Post2Really(OnGameTimeRecordSec, 1, -1);
            // A call with 0 leaves ad boost time unchanged.
            OnGameTimeRecordSec(0);
        }


        void OnGamePauseChange(int key, params object[] args)
        {
            bool pauseStatus = (bool)args[0];
            // false means the app is returning from the background, so the world re-enters its
            // area and offline time is checked.
            if (!pauseStatus)
            {
                TSingleton<GameDataMgr>.S.GetWorldData().OnEnterArea();   // route from the background to here;
                CheckTimeReward();
            }
            // Stamped when leaving and again once the reward is checked, so only the time in the
            // background counts as offline, and only once.
            OnGameTimeRecord(0);
        }

        void OnGameFocusChange(int key, params object[] args)
        {
            bool hasFocus = (bool)args[0];
            // Only losing focus saves data; gaining focus does nothing.
            if (hasFocus)
            {
                return;
            }
            TSingleton<GameDataMgr>.S.Save();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(double.Parse("9999999999999999999999999999999999999999999999999999999999999999999"));
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(100);
            }
        }

        void OnGameTimeRecord(int count)
        {
            //记录玩家的结束离开时间
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().SetLastPlayTime(GameExtensions.GetTimeStamp());
            TSingleton<GameDataMgr>.S.Save();
        }

        void CheckTimeReward()
        {
            //检查是否需要玩家离线收益
            string lastTime = TSingleton<GameDataMgr>.S.GetPlayerInfoData().lastPlayTime;
            // "0" means no play time was ever recorded, so the first run skips the offline check.
            if (string.Equals(lastTime, "0") == false)
            {
                // The stored value is read as seconds counted from midnight of 1970-01-01 in local
                // time. A value that fails to parse stays 0, which measures the gap from that
                // date.
                DateTime startLocal = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
                string timeStamp = GameExtensions.GetTimeStamp();
                if (string.IsNullOrEmpty(timeStamp) == false)
                {
                    long lastTimeStamp;
                    long.TryParse(lastTime, out lastTimeStamp);
                    DateTime dtStart = startLocal.AddSeconds(lastTimeStamp);
                    int lastSecond = (int)(DateTime.Now - dtStart).TotalSeconds;
                    offlineTime = lastSecond;
                    // Offline seconds are taken off ad boost time before the minimum offline time
                    // check, so short absences still reduce it.
                    TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAdBoostTime(-offlineTime);
                    if (lastSecond < Define.OFFLINE_MIN_TIME)
                    {
                        return;
                    }
                    int coinMultiple = TSingleton<GameDataMgr>.S.GetGameData().offlineAlways2X ? 2 : 1;
                    // Example: speed 5, 3600 s offline, no double gives 5 * 3600 / 10 = 1800
                    // coins, or 3600 with offlineAlways2X.
                    double lastCoin = coinMultiple * TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed() * lastSecond / 10;
                    int blockid = TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId();

                    bool firstArea = TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea();
                    // Outside the first area the panel always opens. Inside it, the panel opens
                    // only once a block with an id above 1 is unlocked.
                    if (!firstArea || (firstArea && blockid > 1))
                    {
                        TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.OfflinePanel, null, new object[] { lastCoin, lastSecond });
                    }
                }
            }
        }

        void OnGameTimeRecordSec(int count)
        {
            // Only ticks with a positive count take a second off ad boost time.
            if (count > 0)
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAdBoostTime(-1);
            }
        }

        void ApplicationQuit(int key,params object[] args)
        {
        }
    }
}
