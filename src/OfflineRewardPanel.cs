/*
 * Shows what the player earned while offline and pays it out when the panel closes. OnPanelOpen
 * reads the reward amount and the offline seconds from its args and fills the texts. The collect,
 * close and successful ad paths all end in HideSelfWithAnim. A rewarded ad first sets the
 * multiplier to 2. OnPanelHideBegin starts a money trail effect, and the coins (reward ×
 * multiplier) are added in the effect's completion callback, whichever path closed the panel.
 */
using SydaTia.Game;
using Ixberex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfflineRewardPanel : AbstractAnimPanel
{
    [SerializeField]
    Text m_TitleText;
    [SerializeField]
	Text m_TimeText;
	[SerializeField]
	Text m_DescribeText;
    [SerializeField]
    TextMeshProUGUI m_MoneyText;
    [SerializeField]
    Text m_AdBtnText;
    [SerializeField]
    Text m_GetMoneyBtnText;
    [SerializeField]
    Button m_AdRateBtn;
    [SerializeField]
    Button m_GetMoneyBtn;
    [SerializeField]
    Button m_CloseBtn;

	double m_OffLineReward;
	int m_OfflineSecs;
	/// <summary>
	/// Multiplies the payout in OnPanelHideBegin: 1 by default, 2 after a fully rewarded ad.
	/// </summary>
	int m_Rate = 1;

	protected override void OnUIInit()
	{
        base.OnUIInit();
        Init();
	}

    void Init()
    {
        m_AdRateBtn.onClick.AddListener(() => 
        {
            // If no ad is ready, the click does nothing and the panel stays open.
            if  (TSingleton<AdsMgrExtend>.S.AdsIsReadyByName() ) 
            { 
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_LevelUp", false, null, -1);
                AdDisplayer.Builder().SetForceShow(true).SetOnAdShowResultCallback(OnAdComplete)
				.SetPlacementID("MainReward").Show("OfflineBonus");
            }
        });
        
        m_GetMoneyBtn.onClick.AddListener(() => 
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_LevelUp");
            HideSelfWithAnim();
        });

        m_CloseBtn.onClick.AddListener(() => 
        {
            HideSelfWithAnim();
        });
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        OpenDependPanel(EngineUI.MaskPanel);
		// args[0] must be a boxed double, or the cast throws. When args[1] is null, m_OfflineSecs
		// keeps its previous value, which is 0 on first use.
		m_OffLineReward = (double)args[0];
		if (args[1] != null)
		{
			m_OfflineSecs = (int)args[1];
		}
        InitUI();
    }

	void InitUI()
	{
		m_TitleText.text = TDLanguageTable.Get("OfflinePanel_Title");
		m_TimeText.text = DateFormatHelper.FormatRemainTime(m_OfflineSecs);
		m_DescribeText.text = TDLanguageTable.Get("OfflinePanel_Tip");
		m_MoneyText.text = StringHelper.MinifyFormat(m_OffLineReward);
		m_AdBtnText.text = TDLanguageTable.Get("Offline_DoubleButton");
		m_GetMoneyBtnText.text = TDLanguageTable.Get("Offline_CollectButton");
	}

	private void OnAdComplete(bool isShowSuccess, bool isRewardSuccess, string rewardId)
	{
		// The panel closes and the reward doubles only when the ad both showed and rewarded;
		// otherwise it stays open.
		if (isShowSuccess && isRewardSuccess)
		{
			m_Rate = 2;

			HideSelfWithAnim();
		}
	}

	protected override void OnPanelHideBegin()
    {
        base.OnPanelHideBegin();
        TMonoSingleton<EffectMgr>.S.ShowRewardTrailEffect("MoneyEffect", transform.position, 
        TMonoSingleton<EffectMgr>.S.moneyPos, ()=>{
            // Coins are credited when the trail finishes, not when hiding begins. For example, a
            // reward of 500 at rate 2 adds 1000.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_OffLineReward * m_Rate);
            Log.i("money effect");

            // Uses sorting order + 1 so the effect draws above this panel.
            TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("top_effect", TMonoSingleton<EffectMgr>.S.moneyPos, 0.5f, transform, m_SortingOrder + 1);
        });
	}

    protected override void OnPanelHideComplete()
    {
        base.OnPanelHideComplete();
        CloseSelfPanel();
    }
}
