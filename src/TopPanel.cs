/*
 * Top HUD that shows the coin, coins-per-second and diamond counts, plus buttons that open the
 * map, recipe, shop, inventory, settings and ad-boost panels. OnUIInit caches the player data,
 * subscribes to game events, fills the texts, wires the buttons and localizes their labels. Coin
 * and diamond texts change only on events, while the per-second text is rebuilt on a timer in
 * Update. Button visibility follows guide progress and the highest unlocked block.
 * InitObjectByGuideStep sets the starting state, block-unlock and shop-closed events reveal
 * buttons later, and each reveal sends a matching "shown" event.
 */
using DG.Tweening;
using SydaTia.Game;
using Ixberex;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : AbstractPanel, IGuideObserver
{
    [SerializeField]
    private GameObject m_MoneyObj;
    [SerializeField]
    private GameObject m_MoneyPerSecObj;
    [SerializeField]
    private GameObject m_DiamondObj;
    [SerializeField]
    private Text m_MoneyText;
    [SerializeField]
    private Text m_MoneyPerSecText;
    [SerializeField]
    private Text m_DiamondText;
    [SerializeField]
    private Button m_MapBtn;
    [SerializeField]
    private Button m_RecipeBtn;
    [SerializeField]
    private Button m_ShopBtn;
    [SerializeField]
    private Button m_AddDiamondBtn;
    [SerializeField]
    private Button m_AddMoneyBtn;
    [SerializeField]
    private Button m_PropBtn;
    [SerializeField]
    private Button m_BoostBtn;
    [SerializeField]
    private Button m_SettingBtn;
    /// <summary>
    /// Set in OnUIInit; Update does nothing while this is still null.
    /// </summary>
    private PlayerInfoData m_PlayerData;
    /// <summary>
    /// Seconds between rebuilds of the per-second text; m_UpdateTime accumulates Time.deltaTime
    /// toward it.
    /// </summary>
    private float m_UpdateInterval = 0.5f;
    private float m_UpdateTime;
    /// <summary>
    /// One builder is cleared and refilled on every rebuild instead of creating a new one each
    /// time.
    /// </summary>
    private StringBuilder m_TotalCoinIncreaseSpeedStr = new StringBuilder();

    protected override void OnUIInit()
    {
        base.OnUIInit();
        TSingleton<GuideObjectMgr>.S.AddObserver(this);
        m_PlayerData = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
        // All four events go to the same HandleEvent, which tells them apart by casting the id
        // back to EventID.
        RegisterEvent<EventID>(EventID.OnAddCoinNum, HandleEvent);
        RegisterEvent<EventID>(EventID.OnAddDiamondNum, HandleEvent);
        RegisterEvent<EventID>(EventID.OnBlockUnlocked, HandleEvent);
        RegisterEvent<EventID>(EventID.OnShopPanelClosed, HandleEvent);
        // These texts are filled once here; after this, only the event handlers and Update change
        // them.
        SetTotalIncreaseSpeedStr();
        m_MoneyText.text = StringHelper.MinifyFormat(m_PlayerData.GetCoinNum());
        m_MoneyPerSecText.text = m_TotalCoinIncreaseSpeedStr.ToString();
        m_DiamondText.text = StringHelper.MinifyFormat(m_PlayerData.GetDiamondNum());
        // Every handler below plays the click sound before opening its panel, and all except the
        // map and boost buttons also log "Main_ui_button_click".
        m_MapBtn.onClick.AddListener(() => {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MapPanel, null, null);
        });
        m_RecipeBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.RecipePanel, null, null);
        });
        m_ShopBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            // The shop opens with null as the third argument once the first-shop guide step is
            // finished, and with 0f before that.
            if (TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_FIRST_SHOP))
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, null);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, 0f);
            }
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("ShopClick");
        });
        m_AddMoneyBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, null);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddCoinClick");
        });
        m_AddDiamondBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, null);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddDiamondClick");
        });
        m_PropBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.InventoryPanel, null);
        });
        m_SettingBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Main_ui_button_click");
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            // Settings is opened with OpenPanel, unlike the other buttons, which use OpenTopPanel.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.SettingPanel);
        });
        m_BoostBtn.onClick.AddListener(() =>
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ADIncreaseIncomePanel, null, null);
        });
        // GetComponentInChildren returns the first Text in the button's hierarchy, so that is the
        // label that gets the localized string.
        m_MapBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("MainGamePanel_Map");
        m_ShopBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("MainGamePanel_ShopButton");
        m_BoostBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("MainGamePanel_AdBoost");
        m_PropBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("MainGamePanel_PropButton");
        m_RecipeBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("MainGamePanel_Recipe");
    }

    private void SetTotalIncreaseSpeedStr()
    {
        // Remove(0, Length) empties the builder. The result is the minified total speed followed
        // by the per-second suffix.
        m_TotalCoinIncreaseSpeedStr.Remove(0, m_TotalCoinIncreaseSpeedStr.Length);
        m_TotalCoinIncreaseSpeedStr.Append(StringHelper.MinifyFormat(TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed()));
        m_TotalCoinIncreaseSpeedStr.Append(TSingleton<LanuageHelper>.S.perSecond);
    }

    private void HandleEvent(int id, params object[] param)
    {
        // The params are not checked; OnBlockUnlocked needs param[0] to be a boxed int, or the
        // unboxing throws.
        switch ((EventID)id)
        {
            case EventID.OnAddCoinNum:
                m_MoneyText.text = StringHelper.MinifyFormat(m_PlayerData.GetCoinNum());
                break;
            case EventID.OnAddDiamondNum:
                m_DiamondText.text = StringHelper.MinifyFormat(m_PlayerData.GetDiamondNum());
                break;
            case EventID.OnBlockUnlocked:
                ShowBtnWhenBlockUnlocked((int)param[0]);
                break;
            case EventID.OnShopPanelClosed:
                ShowPropBtnWhenShopPanelClosed();
                break;
        }
    }

    private void Update()
    {
        if (m_PlayerData == null)
        {
            return;
        }
        m_UpdateTime += Time.deltaTime;
        // The test is strictly greater, and the timer resets to zero, dropping any overshoot. For
        // example, with frames of 0.3s the timer reads 0.3 and then 0.6, which triggers a rebuild,
        // so the text refreshes every 0.6s rather than every 0.5s.
        if (m_UpdateTime > m_UpdateInterval)
        {
            m_UpdateTime = 0f;
            SetTotalIncreaseSpeedStr();
            m_MoneyPerSecText.text = m_TotalCoinIncreaseSpeedStr.ToString();
        }
    }

    /// <summary>
    /// Each block below acts only while its guide step is unfinished; once a step is finished, that
    /// object is left as it already is. Unlock thresholds: shop at Block12, inventory at Block12
    /// plus a finished first-shop step, boost at Block14, recipe at Block16, map at Block18.
    /// </summary>
    public void InitObjectByGuideStep()
    {
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_ADD_MONEY_UI_SHOW))
        {
            m_MoneyPerSecObj.SetActive(false);
        }
        // The diamond display is only hidden here; ShowBtnWhenBlockUnlocked is the code that turns
        // it back on.
        if (!TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData((int)BlockId.Block12).isUnlocked)
        {
            m_DiamondObj.SetActive(false);
        }
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_FIRST_SHOP))
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() >= (int)BlockId.Block12)
            {
                m_ShopBtn.gameObject.SetActive(true);
                // The event is sent after the button is activated, so anything reacting to it
                // finds the button already visible.
                TSingleton<EventSystem>.S.Send(EventID.OnShopBtnShowed);
            }
            else
            {
                m_ShopBtn.gameObject.SetActive(false);
            }
        }
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_SHOW_BACKPACK))
        {
            // The inventory button also needs the first-shop step finished, so on a first setup it
            // stays hidden until ShowPropBtnWhenShopPanelClosed reveals it.
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() >= (int)BlockId.Block12
                && TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_FIRST_SHOP))
            {
                m_PropBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnPropBtnShowed);
            }
            else
            {
                m_PropBtn.gameObject.SetActive(false);
            }
        }
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_AD_BOOST_UI_SHOW))
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() >= (int)BlockId.Block14)
            {
                m_BoostBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnBoosBtnShowed);
            }
            else
            {
                m_BoostBtn.gameObject.SetActive(false);
            }
        }
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_RECIPE_UI_SHOW))
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() >= (int)BlockId.Block16)
            {
                m_RecipeBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnRecipeBtnShowed);
            }
            else
            {
                m_RecipeBtn.gameObject.SetActive(false);
            }
        }
        if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_MAP_UI_SHOW))
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId() >= (int)BlockId.Block18)
            {
                m_MapBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnMapBtnShowed);
            }
            else
            {
                m_MapBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// This only ever shows the per-second display and never hides it, so hiding is left to
    /// InitObjectByGuideStep.
    /// </summary>
    public void OnGuideStepChanged()
    {
        if (TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_ADD_MONEY_UI_SHOW))
        {
            m_MoneyPerSecObj.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only in the first area. Because the branches form an else-if chain, one unlock reveals
    /// at most one button: the first branch whose block test passes and whose guide step is
    /// unfinished.
    /// </summary>
    private void ShowBtnWhenBlockUnlocked(int blockId)
    {
        //如果是第一个镇子
        if (TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea())
        {
            if (blockId >= (int)BlockId.Block12 && !TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_FIRST_SHOP))
            {
                // Diamonds become visible only through this shop branch.
                m_DiamondObj.SetActive(true);
                m_ShopBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnShopBtnShowed);
            }
            else if (blockId >= (int)BlockId.Block14 && !TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_AD_BOOST_UI_SHOW))
            {
                m_BoostBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnBoosBtnShowed);
            }
            else if (blockId >= (int)BlockId.Block16 && !TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_RECIPE_UI_SHOW))
            {
                m_RecipeBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnRecipeBtnShowed);
            }
            else if (blockId >= (int)BlockId.Block18 && !TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_MAP_UI_SHOW))
            {
                m_MapBtn.gameObject.SetActive(true);
                TSingleton<EventSystem>.S.Send(EventID.OnMapBtnShowed);
            }
        }
    }

    private void ShowPropBtnWhenShopPanelClosed()
    {
        // The inventory button appears whenever the shop closes in the first area after the
        // first-shop step, without checking the backpack guide step.
        if (TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea() && TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideTaskId.Step_FIRST_SHOP))
        {
            m_PropBtn.gameObject.SetActive(true);
            TSingleton<EventSystem>.S.Send(EventID.OnPropBtnShowed);
        }
    }

    /// <summary>
    /// Gives read-only access to m_SortingOrder, which is not declared in this class and so comes
    /// from the AbstractPanel base.
    /// </summary>
    public int GetSortingOrder
    {
        get
        {
            return m_SortingOrder;
        }
    }
}
