/*
 * Shows a block's upgrade details. On open, args[0] (a BlockItemData) is wrapped in a
 * BlockDataAdapter and handed to PopUpgradePanelBody together with UpdateUI, which the body can
 * call to redraw. UpdateUI compares five stats at the current level with the same stats
 * RateUpgrade levels higher and writes each value and its delta. While the panel is open, coin
 * changes arrive through OnAddCoinNum and make the body re-check its upgrade button. Init, open
 * and show-complete are forwarded to the body in that order after the panel's own work.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

public class PopBlockUpgradePanel : AbstractAnimPanel
{
    [SerializeField]
    Text m_TitleText;
    [SerializeField]
    Text m_BigUpgradeText;
    [SerializeField]
    Button m_CloseBtn;

    // content
    [SerializeField]
    Image m_ContentIcon;
    [SerializeField]
    Text m_ContentDesText;
    [SerializeField]
    Text m_ContentValueText;
    [SerializeField]
    Text m_ContentDeltaText;

    // content 1
    [SerializeField]
    Image m_Content1Icon;
    [SerializeField]
    Text m_Content1DesText;
    [SerializeField]
    Text m_Content1ValueText;
    [SerializeField]
    Text m_Content1DeltaText;

    
    // content 2
    [SerializeField]
    Image m_Content2Icon;
    [SerializeField]
    Text m_Content2DesText;
    [SerializeField]
    Text m_Content2ValueText;
    [SerializeField]
    Text m_Content2DeltaText;

    // content 3
    [SerializeField]
    Image m_Content3Icon;

    [SerializeField]
    Text m_Content3DesText;
    [SerializeField]
    Text m_Content3ValueText;
    [SerializeField]
    Text m_Content3DeltaText;

    // content 4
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

    /// <summary>
    /// Built anew on each open that has args; until then it is null.
    /// </summary>
    BlockDataAdapter m_Data;

    protected override void OnUIInit()
    {
        base.OnUIInit();

        // Sets the close button and the five row icons before the body runs its own init.
        InitUI();

        m_Body.OnPanelInit();
    }

    void InitUI()
    {
        m_CloseBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
            HideSelfWithAnim();
        });

        m_ContentIcon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("block_value");
        m_Content1Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("block_income");
        m_Content2Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("block_crew");
        m_Content3Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("block_efficiency");
        m_Content4Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("block_movespeed");

    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        // With null args no new data is built, no listener is registered and the body is not given
        // data, but the mask and the body's open step still run.
        if (args != null)
        {
            // The "as" cast gives null if args[0] is not a BlockItemData, and the adapter then
            // wraps null.
            m_Data = new BlockDataAdapter(args[0] as WorldData.BlockItemData);
            m_Body.SetData(this, m_Data);
            // The body receives UpdateUI as a callback; this panel never calls UpdateUI itself.
            m_Body.updateUIAction = UpdateUI;
            // Registered on each open with args and removed in OnClose.
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
        }
        OpenDependPanel(EngineUI.MaskPanel);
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
        TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
    }

    private void HandleEvent(int id, params object[] param)
    {
        EventID eventID = (EventID)id;
        switch (eventID)
        {
            case EventID.OnAddCoinNum:
                // Coin totals changed, so the body re-evaluates whether the upgrade button can be
                // pressed.
                m_Body.SetUpgradeBtnEnable();
                break;
            default:
                break;
        }
    }

    private void UpdateUI()
    {
        // Each "next" value is read at level + RateUpgrade. For example, at level 10 with
        // RateUpgrade 5, the next stats come from level 15.
        int curCrewCount = TDKitchenConfigTable.GetCrewCount(m_Data.GetBlockId(), m_Data.GetLevel());
        int nextCrewCount = TDKitchenConfigTable.GetCrewCount(m_Data.GetBlockId(), m_Data.GetLevel() + m_Body.RateUpgrade);

        double curIncome = m_Data.GetIncome(m_Data.GetLevel());
        double nextIncome = m_Data.GetIncome(m_Data.GetLevel() + m_Body.RateUpgrade);
        float curLoadTime = TDKitchenConfigTable.GetLoadTime(m_Data.GetBlockId(), m_Data.GetLevel());
        float nextLoadTime = TDKitchenConfigTable.GetLoadTime(m_Data.GetBlockId(), m_Data.GetLevel() + m_Body.RateUpgrade);
        // The current move speed comes from the adapter, while the next one comes from the config
        // table.
        float curMoveSpeed = m_Data.GetMoveSpeed();
        float nextMoveSpeed = TDKitchenConfigTable.GetMoveSpeed(m_Data.GetBlockId(), m_Data.GetLevel() + m_Body.RateUpgrade);
        m_TitleText.text = string.Format(TDLanguageTable.Get("KitchenPanel_Title"), m_Data.GetBlockId(), m_Data.GetLevel());

        // The max-level text shows only on an exact match with BLOCK_UPGRADE_LEVEL_MAX; otherwise
        // the text names the next big-upgrade level.
        if (m_Data.GetLevel() == Define.BLOCK_UPGRADE_LEVEL_MAX)
        {
            m_BigUpgradeText.text = TDLanguageTable.Get("KitchenPanel_LevelMax");
        }
        else
        {
            m_BigUpgradeText.text = string.Format(TDLanguageTable.Get("KitchenPanel_BoostTip"), m_Data.GetNextBigUpLevel());
        }

        m_ContentDesText.text = TDLanguageTable.Get("KitchenPanel_Property1");
        m_ContentValueText.text = StringHelper.MinifyFormat(curIncome);
        m_ContentDeltaText.text = "+" + StringHelper.MinifyFormat(nextIncome - curIncome);

        m_Content1DesText.text = TDLanguageTable.Get("KitchenPanel_Property2");
        // Per-second output is income × crew / EFFICIENCY_COOK_TIME. With income 20, crew 3 and a
        // cook time of 4, this shows 15/Second.
        m_Content1ValueText.text = StringHelper.MinifyFormat(curIncome * curCrewCount / Define.EFFICIENCY_COOK_TIME) + "/" + TDLanguageTable.Get("Second");
        // The delta is the difference of the two products, so a change in income and a change in
        // crew both count. From 20×3 to 25×4 with a cook time of 4, it shows +10.
        m_Content1DeltaText.text = "+" + StringHelper.MinifyFormat((nextIncome * nextCrewCount - curIncome * curCrewCount) / Define.EFFICIENCY_COOK_TIME) + "/" + TDLanguageTable.Get("Second");

        m_Content2DesText.text = TDLanguageTable.Get("KitchenPanel_Property3");
        m_Content2ValueText.text = curCrewCount.ToString();
        m_Content2DeltaText.text = "+" + (nextCrewCount - curCrewCount).ToString();

        m_Content3DesText.text = TDLanguageTable.Get("KitchenPanel_Property4");
        m_Content3ValueText.text = curLoadTime.ToString();
        m_Content3DeltaText.text = "+" + (nextLoadTime - curLoadTime).ToString();

        m_Content4DesText.text = TDLanguageTable.Get("KitchenPanel_Property5");
        // The "F" format writes fixed-point digits, for example 1.5 as "1.50" under the invariant
        // culture.
        m_Content4ValueText.text = curMoveSpeed.ToString("F");
        m_Content4DeltaText.text = "+" + (nextMoveSpeed - curMoveSpeed).ToString("F");
    }
}
