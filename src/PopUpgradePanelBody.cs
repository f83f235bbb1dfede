/*
 * Runs the shared middle of the upgrade popups: step toggles, the cost text and its colour, the
 * big-upgrade progress bars, and the upgrade button. The owning panel calls SetData and sets
 * updateUIAction. It then calls OnPanelInit once, OnPanelOpen on each open and OnPanelShowComplete
 * after the show animation. Any step change or upgrade recomputes the cost at level + RateUpgrade
 * - 1, recolours it by affordability, redraws both fill bars and runs the panel's callback. An
 * upgrade that reaches the next big-upgrade level also grants diamonds.
 */
using System;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using SydaTia.Game;

[Serializable]
public class PopUpgradePanelBody : MonoBehaviour
{
    [SerializeField]
    Image m_Icon;
    [SerializeField]
    Image m_NowFillImg;
    [SerializeField]
    Image m_UpgradeFillImg;
    [SerializeField]
    Text m_BigRewardText;
    [SerializeField]
    Button m_UpgradeBtn;

    [SerializeField]
    Text m_UpText;
    [SerializeField]
    Text m_CostText;
    [SerializeField]
    Toggle m_X1Toggle;
    [SerializeField]
    Toggle m_X10Toggle;
    [SerializeField]
    Toggle m_X50Toggle;
    [SerializeField]
    Toggle m_XMaxToggle;

    /// <summary>
    /// Cost text colour when the step is affordable. Red is used otherwise.
    /// </summary>
    Color costColor = new Color(64.0f / 255, 55.0f / 255, 117.0f / 255);

    AbstractPanel m_Panel;
    IDataAdapter m_Data;

    /// <summary>
    /// Levels chosen per click: 1, 10, 50, or the affordable count with a floor of 1. RateUpgrade
    /// cuts it to the levels left below the last one, so it is 0 at the last level.
    /// </summary>
    int m_RateUpgrade = 1;
    /// <summary>
    /// Affordable level count last computed for max mode. It appears in the label as "x" plus this
    /// value.
    /// </summary>
    int m_MaxRateUpgrade = 1;
    /// <summary>
    /// 0 to 3 map to x1, x10, x50 and max. Only 3 is recomputed after each upgrade and on each open.
    /// </summary>
    int m_UpgradeIndex = 0;
    /// <summary>
    /// The panel's stat redraw. Both refresh paths check it for null before calling it.
    /// </summary>
    public Action updateUIAction;


    /// <summary>
    /// Limits the step to the levels left. For example, at level 95 of 100, x10 gives 5 and x50
    /// also gives 5.
    /// </summary>
    public int RateUpgrade { get { return Mathf.Min(m_RateUpgrade, m_Data.GetMaxLevel() - m_Data.GetLevel()); } }

    /// <summary>
    /// Must be called before OnPanelOpen and before any toggle fires, since all of them read
    /// m_Data.
    /// </summary>
    public void SetData(AbstractPanel panel, IDataAdapter data)
    {
        m_Panel = panel;

        m_Data = data;
    }

    private void Init()
    {
        // Affordability is checked first, and a toast is shown when coins are short. When
        // RateUpgrade is 0, the click does nothing.
        m_UpgradeBtn.GetComponent<ButtonClickStay>().clickAction = () => {
            if (!CheckUpgradeEnable())
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ToastPanel, null, TDLanguageTable.Get("Toast_GoldNotEnough"));
            }
            else if (RateUpgrade > 0)
            {
                // Read before DoUpgrade, so the check below compares the new level with the
                // threshold that applied before this upgrade.
                int nextBigUpLevel = m_Data.GetNextBigUpLevel();

                m_Data.DoUpgrade(RateUpgrade);

                // The >= test catches a step that jumps past the threshold. One click adds the
                // reward once, even if the step passes several thresholds.
                if (m_Data.GetLevel() >= nextBigUpLevel)
                {
                    // While the highest unlocked block id is below 2, the diamonds are added at
                    // once. Otherwise they are added only when the trail effect from the reward
                    // text finishes. In both cases the reward amount is read after DoUpgrade.
                    if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() < 2)
                    {
                        TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(m_Data.GetBigUpgradeReward());

                        AbstractPanel topPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TopPanel);
                        // The effect is drawn only if TopPanel is open. The cast assumes that
                        // panel is a TopPanel.
                        if (topPanel != null)
                        {
                            TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("top_effect", TMonoSingleton<EffectMgr>.S.diamondPos, 0.5f, topPanel.transform, ((TopPanel)topPanel).GetSortingOrder + 1);
                        }
                    }
                    else
                    {
                        TMonoSingleton<EffectMgr>.S.ShowRewardTrailEffect("DiamondEffect", m_BigRewardText.transform.position, TMonoSingleton<EffectMgr>.S.diamondPos
                            , () => {
                                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(m_Data.GetBigUpgradeReward());

                                AbstractPanel topPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TopPanel);
                                if (topPanel != null)
                                {
                                    TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("top_effect", TMonoSingleton<EffectMgr>.S.diamondPos, 0.5f, topPanel.transform, ((TopPanel)topPanel).GetSortingOrder + 1);
                                }
                            });
                    }

                }

                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_LevelUp");
                TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("UseGoldEffect", m_UpgradeBtn.transform.position, 1.0f, transform, m_Panel.maxSortingOrder);

                // Only max mode is recomputed, because spending coins changes how many levels are
                // affordable. The fixed steps stay as they are and are capped by RateUpgrade.
                if (m_UpgradeIndex == 3)
                {
                    // The Max(1, ...) keeps the step at 1 or more when nothing is affordable. For
                    // example, a level of 12 with an affordable limit of 12 gives 1.
                    m_MaxRateUpgrade = Mathf.Max(1, m_Data.GetCanUpgradeMaxLevel() - m_Data.GetLevel());
                    m_RateUpgrade = m_MaxRateUpgrade;

                    UpdateUpRateText();
                }

                UpdateUpUI();
            }
        };

        // Each toggle reacts only to being switched on. The false call from the toggle being
        // switched off is ignored.
        m_X1Toggle.onValueChanged.AddListener((bool isOn) => {
            if (isOn)
            {
                m_UpgradeIndex = 0;
                m_RateUpgrade = 1;

                UpdateUpRateText();
            }
        });

        m_X10Toggle.onValueChanged.AddListener((bool isOn) => {
            if (isOn)
            {
                m_UpgradeIndex = 1;
                m_RateUpgrade = 10;

                UpdateUpRateText();
            }
        });

        m_X50Toggle.onValueChanged.AddListener((bool isOn) => {
            if (isOn)
            {
                m_UpgradeIndex = 2;
                m_RateUpgrade = 50;

                UpdateUpRateText();
            }
        });

        m_XMaxToggle.onValueChanged.AddListener((bool isOn) => {
            if (isOn)
            {
                m_UpgradeIndex = 3;
                m_MaxRateUpgrade = Mathf.Max(1, m_Data.GetCanUpgradeMaxLevel() - m_Data.GetLevel());
                m_RateUpgrade = m_MaxRateUpgrade;

                UpdateUpRateText();
            }

        });
    }

    public void OnPanelInit()
    {
        Init();
    }

    public void OnPanelOpen()
    {
        // The coins or the data may have changed since the max step was chosen.
        if (m_UpgradeIndex == 3)
        {
            m_MaxRateUpgrade = Mathf.Max(1, m_Data.GetCanUpgradeMaxLevel() - m_Data.GetLevel());
            m_RateUpgrade = m_MaxRateUpgrade;
        }
        UpdateUpRateText();
        UpdateUpUI();
    }

    /// <summary>
    /// After the label, the cost is looked up at index level + RateUpgrade - 1. For example, level
    /// 20 with x10 asks for 29, and at the last level, where the step is 0, it asks for level - 1.
    /// </summary>
    private void UpdateUpRateText()
    {
        switch (m_UpgradeIndex)
        {
            case 0:
                m_UpText.text = "x1";
                break;

            case 1:
                m_UpText.text = "x10";
                break;

            case 2:
                m_UpText.text = "x50";
                break;

            case 3:
                m_UpText.text = "x" + m_MaxRateUpgrade;
                break;
        }
        m_CostText.text = StringHelper.MinifyFormat(m_Data.GetUpgradeCost(m_Data.GetLevel() + RateUpgrade -1));

        SetUpgradeBtnEnable();
        UpdateBigUpState();

        if (updateUIAction != null)
        {
            updateUIAction();
        }
    }

    private void UpdateBigUpState()
    {
        // Each bar's fill is the fraction of the way from the last big-upgrade level to the next
        // one. For example, with last 25, next 50 and level 30, the current bar is 0.2, and x10
        // gives (40-25)/25 = 0.6 for the upgrade bar. The cast to float stops integer truncation.
        // Equal last and next levels give an infinity or NaN from the division.
        m_NowFillImg.fillAmount = ((float)(m_Data.GetLevel() - m_Data.GetLastBigUpLevel())) / (m_Data.GetNextBigUpLevel() - m_Data.GetLastBigUpLevel());
        m_UpgradeFillImg.fillAmount = ((float)(m_Data.GetLevel() + RateUpgrade - m_Data.GetLastBigUpLevel())) / (m_Data.GetNextBigUpLevel() - m_Data.GetLastBigUpLevel());
    }

    private bool CheckUpgradeEnable()
    {
        // Uses the same level index as the cost text, so the colour and the shown cost agree.
        return m_Data.CheckUpgradeEnable(m_Data.GetLevel() + RateUpgrade -1);
    }

    public void SetUpgradeBtnEnable()
    {
        // Only the colour changes. The button stays clickable, and the click handler checks
        // affordability again.
        m_CostText.color = CheckUpgradeEnable() ? costColor : Color.red;
    }

    public void OnPanelShowComplete()
    {
        SetUpgradeBtnEnable();
    }

    /// <summary>
    /// Does the same work as UpdateUpRateText without the label. It also rewrites the big-reward
    /// text, because an upgrade can change the reward.
    /// </summary>
    private void UpdateUpUI()
    {
        m_CostText.text = StringHelper.MinifyFormat(m_Data.GetUpgradeCost(m_Data.GetLevel() + RateUpgrade - 1));

        SetUpgradeBtnEnable();
        UpdateBigUpState();

        if (updateUIAction != null)
        {
            updateUIAction();
        }

        m_BigRewardText.text = "+" + m_Data.GetBigUpgradeReward();
    }
}
