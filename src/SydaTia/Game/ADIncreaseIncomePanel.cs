/*
 * Panel for the ad-based income boost: it shows a countdown of the remaining boost time, two
 * progress bars and a button that plays a rewarded ad. Init fills the localized texts, wires the
 * buttons and starts a repeating one-second timer. The timer id is kept so OnClose can cancel it.
 * A fully rewarded ad adds time to the player's ad boost and announces it with OnAdBoostFinish,
 * and the next timer tick shows the new total.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ADIncreaseIncomePanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_TimeLeftText;
        
        [SerializeField] private Text m_TipText;
        [SerializeField] private Text m_CountDownText;
        [SerializeField] private Button m_AdWatchBtn;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Text m_AdWatchBtnText;

        [SerializeField] private Image m_ProgressBar1;
        [SerializeField] private Image m_ProgressBar2;

        private float m_MaxTime;
        private int m_TimerId;

        #region AbstractPanel

        protected override void OnUIInit()
        {
            base.OnUIInit();
            Init();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            TMonoSingleton<Timer>.S.Cancel(m_TimerId);
        }

        #endregion

        void Init()
        {
            // The bar scale is one day in seconds (86400), and both bars fill as a fraction of it.
            m_MaxTime = 60 * 60 * 24;
            m_TitleText.text = TDLanguageTable.Get("AdBoostPanel_Title");
            m_TipText.text = TDLanguageTable.Get("AdBoostPanel_Tip1");
            
            m_TimeLeftText.text = TDLanguageTable.Get("AdBoostPanel_TimeLeftText");
            m_AdWatchBtnText.text = TDLanguageTable.Get("AdBoostPanel_ButtonText1");
            m_CloseBtn.onClick.AddListener(delegate
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
                HideSelfWithAnim();
            });
            m_AdWatchBtn.onClick.AddListener(delegate
            {
                // When no ad is ready, the click does nothing, not even the button sound.
                if (TSingleton<AdsMgrExtend>.S.AdsIsReadyByName())
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
                    AdDisplayer.Builder()
                        .SetForceShow(true)
                        .SetOnAdShowResultCallback(OnAdComplete)
                        .SetPlacementID("MainReward")
                        .Show("ADIncreaseIncomeBonus");
                }
            });
            // Called once directly so the countdown and bars are filled before the first timer
            // tick.
            RefreshTime(0);
            // Refreshes the countdown every second; the -1 count keeps it repeating until OnClose
            // cancels it.
            m_TimerId = TMonoSingleton<Timer>.S.Post2Really(this.RefreshTime, 1f, -1);
        }

        void HandleEvent(int id, params object[] param)
        {
            
        }

        void OnAdComplete(bool isShowSuccess, bool isRewardSuccess, string rewardId)
        {
            // The boost is granted only when the ad was both shown and rewarded. rewardId is not
            // read.
            if (isShowSuccess && isRewardSuccess)
            {
                // Each ad adds four hours.
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAdBoostTime(Define.AD_INCREASE_SEC_ONCE); 
                TSingleton<EventSystem>.S.Send(EventID.OnAdBoostFinish);
            }
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void RefreshTime(int count)
        {
            int curAdTime = TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetAdBoostTime();
            m_CountDownText.text = DateFormatHelper.FormatTime(curAdTime);
            // curAdTime is an int and m_MaxTime is a float, so the division keeps its fraction:
            // 43200 seconds left gives a fill of 0.5 instead of truncating to 0.
            m_ProgressBar1.fillAmount = curAdTime / m_MaxTime;
            // The second bar previews the total after one more ad, capped at a full bar, so close
            // to a full day it stays at 1.
            m_ProgressBar2.fillAmount = Mathf.Min((curAdTime + Define.AD_INCREASE_SEC_ONCE) / m_MaxTime, 1);
        }
    }
}
