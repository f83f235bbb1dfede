/*
 * Shows the elevator upgrade popup, which lists the current stats beside the gain that the chosen
 * step of levels would bring. On first UI init it subscribes to coin changes and loads the four
 * stat icons. It then wraps the current area's elevator data in an adapter and hands it to the
 * shared upgrade body. The body calls back into UpdateUI through updateUIAction whenever the step
 * or the level changes. Opening adds the mask panel and refreshes the body, the end of the hide
 * animation closes the panel, and closing drops the coin subscription.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using SydaTia.Game;

public class PopElevatorUpgradePanel : AbstractAnimPanel
{
    [SerializeField]
    Text m_TitleText;

    [SerializeField]
    Text m_BigUpgradeText;
    [SerializeField]
    Text m_BigRewardText;

    [SerializeField]
    Button m_CloseBtn;

    [SerializeField]
    Image m_ContentIcon;
    [SerializeField]
    Text m_ContentDesText;
    [SerializeField]
    Text m_ContentValueText;
    [SerializeField]
    Text m_ContentDeltaText;
    [SerializeField]
    Image m_Content1Icon;
    [SerializeField]
    Text m_Content1DesText;
    [SerializeField]
    Text m_Content1ValueText;
    [SerializeField]
    Text m_Content1DeltaText;
    [SerializeField]
    Image m_Content2Icon;
    [SerializeField]
    Text m_Content2DesText;
    [SerializeField]
    Text m_Content2ValueText;
    [SerializeField]
    Text m_Content2DeltaText;
    [SerializeField]
    Image m_Content3Icon;
    [SerializeField]
    Text m_Content3DesText;
    [SerializeField]
    Text m_Content3ValueText;
    [SerializeField]
    Text m_Content3DeltaText;

    [SerializeField]
    PopUpgradePanelBody m_Body;

    ElevatorDataAdapter m_Data;

    protected override void OnUIInit()
    {
        base.OnUIInit();

        // Registered once at init and removed in OnClose, so every coin change while the panel
        // exists recolours the cost text.
        TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddCoinNum, HandleEvent);

        InitUI();

        // The adapter is built only here. OnPanelOpen does not rebuild it, so a reopened panel
        // keeps reading the elevator of the area that was current at init.
        m_Data = new ElevatorDataAdapter(TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData());

        // Data and callback are set before any toggle can fire, because every toggle handler reads
        // m_Data and runs updateUIAction through UpdateUpRateText.
        m_Body.SetData(this, m_Data);
        m_Body.updateUIAction = UpdateUI;
        m_Body.OnPanelInit();
    }

    private void InitUI()
    {
        // Clicking only starts the hide animation. The panel itself closes in OnPanelHideComplete.
        m_CloseBtn.onClick.AddListener(() => {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
            HideSelfWithAnim();
        });

        m_ContentIcon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("elevator_load");
        m_Content1Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("elevator_fill_efficiency");
        m_Content2Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("elevator_fill_time");
        m_Content3Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("elevator_speed");
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);

        // Opens the mask panel with this one, then lets the body recompute the max step and redraw
        // cost, bars and stats.
        this.OpenDependPanel(EngineUI.MaskPanel);
        m_Body.OnPanelOpen();
    }

    protected override void OnPanelShowComplete()
    {
        base.OnPanelShowComplete();
        m_Body.OnPanelShowComplete();
    }

    protected override void OnPanelHideComplete()
    {
        base.OnPanelHideComplete();

        // Closing waits for the hide animation to finish, so the animation is never cut short by
        // this code.
        CloseSelfPanel();
    }

    protected override void OnClose()
    {
        base.OnClose();
        TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddCoinNum, HandleEvent);
    }

    /// <summary>
    /// Only the coin event does anything: it recolours the cost text because the chosen step may
    /// have become affordable or unaffordable. Other IDs are ignored.
    /// </summary>
    void HandleEvent(int id, params object[] param)
    {
        EventID eventId = (EventID)id;
        switch (eventId)
        {
            case EventID.OnAddCoinNum:
                m_Body.SetUpgradeBtnEnable();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Every next value is taken at level + RateUpgrade, so each delta covers the whole step and
    /// not one level. For example, level 20 with x10 compares level 20 with level 30. At the last
    /// level RateUpgrade is 0, so every delta is +0.
    /// </summary>
    void UpdateUI()
    {
        double income = m_Data.GetIncome(m_Data.GetLevel());
        double incomeNext = m_Data.GetIncome(m_Data.GetLevel() + m_Body.RateUpgrade);

        // The current load time comes from the config table, while the current speed below comes
        // from the adapter. Both next values come from the table.
        float time = TDElevatorConfigTable.GetData(m_Data.GetLevel()).GetLoadTime();
        float timeNext = TDElevatorConfigTable.GetData(m_Data.GetLevel() + m_Body.RateUpgrade).GetLoadTime();

        float speed = m_Data.GetMoveSpeed();
        float speedNext = TDElevatorConfigTable.GetData(m_Data.GetLevel() + m_Body.RateUpgrade).GetMoveSpeed();

        m_TitleText.text = string.Format(TDLanguageTable.Get("ElevatorPanel_Title"), m_Data.GetLevel());

        // Only exact equality with the cap picks the max-level text. Any other level shows the
        // boost tip with the next big-upgrade level.
        if (m_Data.GetLevel() == Define.BLOCK_UPGRADE_LEVEL_MAX)
        {
            m_BigUpgradeText.text = TDLanguageTable.Get("ElevatorPanel_LevelMax");
        }
        else
        {
            m_BigUpgradeText.text = string.Format(TDLanguageTable.Get("ElevatorPanel_BoostTip"), m_Data.GetNextBigUpLevel());
        }

        m_BigRewardText.text = "+" + m_Data.GetBigUpgradeReward();

        m_ContentDesText.text = TDLanguageTable.Get("ElevatorPanel_Property1");
        m_ContentValueText.text = StringHelper.MinifyFormat(income);
        m_ContentDeltaText.text = "+" + StringHelper.MinifyFormat(incomeNext - income);

        m_Content1DesText.text = TDLanguageTable.Get("ElevatorPanel_Property2");
        // Both value and gain are the income figures divided by Define.EFFICIENCY_ELEVATOR_TIME.
        m_Content1ValueText.text = StringHelper.MinifyFormat(income / Define.EFFICIENCY_ELEVATOR_TIME);
        m_Content1DeltaText.text = "+" + StringHelper.MinifyFormat((incomeNext - income) / Define.EFFICIENCY_ELEVATOR_TIME);

        m_Content2DesText.text = TDLanguageTable.Get("ElevatorPanel_Property3");
        // The plus sign is fixed, so a negative difference prints after it. For example, a time
        // going from 2 to 1.5 shows "+-0.5".
        m_Content2ValueText.text = time.ToString();
        m_Content2DeltaText.text = "+" + (timeNext - time).ToString();

        m_Content3DesText.text = TDLanguageTable.Get("ElevatorPanel_Property4");
        // Speed uses the fixed-point "F" format, while load time above uses default float
        // formatting.
        m_Content3ValueText.text = speed.ToString("F");
        m_Content3DeltaText.text = "+" + (speedNext - speed).ToString("F");
    }
}
