/*
 * Shows the ground transport upgrade popup, which lists five stats at the current level beside
 * their values after the chosen step. UI init loads the icons and wires the shared body, but the
 * data arrives only on open. Each open that passes arguments builds an adapter from the first
 * argument, hands it and the UpdateUI callback to the body, and subscribes to coin changes. Every
 * open then adds the mask panel and lets the body redraw. The end of the hide animation closes the
 * panel, and closing removes the coin subscription.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using SydaTia.Game;

public class PopGroundUpdatePanel : AbstractAnimPanel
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
	Image m_Content4Icon;
	[SerializeField]
	Text m_Content4DesText;
    [SerializeField]
    Text m_Content4ValueText;
    [SerializeField]
	Text m_Content4DeltaText;

	[SerializeField]
    PopUpgradePanelBody m_Body;

    GroundDataAdapter m_Data;


    protected override void OnUIInit()
    {
        base.OnUIInit();

        InitUI();
        // Body listeners are wired before any data exists. m_Data arrives only in OnPanelOpen, so
        // the toggles must not fire before the first open with arguments.
        m_Body.OnPanelInit();
    }


	private void InitUI()
	{
        m_CloseBtn.onClick.AddListener(()=> {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
            HideSelfWithAnim();
        });

		m_ContentIcon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("ground_fillamount");
		m_Content1Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("ground_efficiency");
		m_Content2Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("ground_crew");
		m_Content3Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("ground_fill_speed");
		m_Content4Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("ground_movespeed");
	}

	protected override void OnPanelOpen(params object[] args)
	{
        base.OnPanelOpen(args);

	    // Callers must pass the GroundData as the first argument. Passing no arguments gives
	    // params an empty, non-null array, so args[0] throws. An argument of another type becomes
	    // null through `as` and is passed to the adapter.
	    if (args != null)
	    {
            m_Data = new GroundDataAdapter(args[0] as GroundData);

            m_Body.SetData(this, m_Data);
            m_Body.updateUIAction = UpdateUI;

            // This runs on each open that has arguments, and OnClose removes it.
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddCoinNum, HandleEvent);
        }

        this.OpenDependPanel(EngineUI.MaskPanel);
        // The body refreshes after the new data is set, so the cost and bars belong to the block
        // that was just passed.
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
        CloseSelfPanel();
    }

    protected override void OnClose()
    {
        base.OnClose();

        TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddCoinNum, HandleEvent);
    }

    /// <summary>
    /// Only the coin event is handled: it recolours the cost text for the chosen step.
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
    /// Crew, income and load time for both levels come from lookups at level and at level +
    /// RateUpgrade. Speed is read now from the adapter and next from the table. At the last level
    /// RateUpgrade is 0, so each delta is +0.
    /// </summary>
    void UpdateUI()
    {
        int crew = TDTransportConfigTable.GetCrewCount(m_Data.GetLevel());
        int crewNext = TDTransportConfigTable.GetCrewCount(m_Data.GetLevel() + m_Body.RateUpgrade);

        double income = m_Data.GetIncome(m_Data.GetLevel());
        double incomeNext = m_Data.GetIncome(m_Data.GetLevel() + m_Body.RateUpgrade);

		float time = TDTransportConfigTable.GetLoadTime(m_Data.GetLevel());
		float timeNext = TDTransportConfigTable.GetLoadTime(m_Data.GetLevel() + m_Body.RateUpgrade);

        float speed = m_Data.GetMoveSpeed();
        float speedNext = TDTransportConfigTable.GetMoveSpeed(m_Data.GetLevel() + m_Body.RateUpgrade);

		m_TitleText.text = string.Format(TDLanguageTable.Get("TransportPanel_Title"), m_Data.GetLevel());

        // Only exact equality with the cap shows the max-level text. Below it, the tip names the
        // next big-upgrade level.
        if (m_Data.GetLevel() == Define.BLOCK_UPGRADE_LEVEL_MAX)
        {
            m_BigUpgradeText.text = TDLanguageTable.Get("TransportPanel_LevelMax");
        }
        else
        {
            m_BigUpgradeText.text = string.Format(TDLanguageTable.Get("TransportPanel_BoostTip"), m_Data.GetNextBigUpLevel());
        }

        m_BigRewardText.text = "+" + m_Data.GetBigUpgradeReward();

		m_ContentDesText.text = TDLanguageTable.Get("TransportPanel_Property1");
		m_ContentValueText.text = StringHelper.MinifyFormat(income);
		m_ContentDeltaText.text = "+" + StringHelper.MinifyFormat(incomeNext - income);

		m_Content1DesText.text = TDLanguageTable.Get("TransportPanel_Property2");
        // Efficiency is income times crew divided by 6. For example, income 60 with crew 3 gives
        // 30. The delta is the next efficiency minus this one: 60 with crew 3 to 90 with crew 4
        // gives +30.
        m_Content1ValueText.text = StringHelper.MinifyFormat(income * crew / Define.EFFICIENCY_GROUND_TIME);
        m_Content1DeltaText.text = "+" + StringHelper.MinifyFormat((incomeNext * crewNext - income * crew) / Define.EFFICIENCY_GROUND_TIME);

		m_Content2DesText.text = TDLanguageTable.Get("TransportPanel_Property3");
		// Crew is shown as a whole number, and its delta is the extra crew over the whole step.
		m_Content2ValueText.text = crew.ToString();
		m_Content2DeltaText.text = "+" + (crewNext - crew).ToString();

		m_Content3DesText.text = TDLanguageTable.Get("TransportPanel_Property4");
		// Fill speed is income per unit of load time. For example, income 60 with time 2 gives 30,
		// and income 90 with time 2 gives 45, so the delta shows +15. A load time of 0 gives an
		// infinite double rather than an exception.
		m_Content3ValueText.text = StringHelper.MinifyFormat(income / time);
		m_Content3DeltaText.text = "+" +StringHelper.MinifyFormat(incomeNext / timeNext - income / time);

		m_Content4DesText.text = TDLanguageTable.Get("TransportPanel_Property5");
		// Speed uses default float formatting here, unlike the "F" format in the elevator panel.
		m_Content4ValueText.text = speed.ToString();
		m_Content4DeltaText.text = "+" +(speedNext - speed).ToString();
    }
}
