/*
 * Runs the map screen that lists the areas and shows the player's coins. Init runs once from
 * OnUIInit: it subscribes one handler, HandleEvent, to five events and builds one
 * AreaItemController for each serialized AreaItemView through AreaItemFactory. Every later open
 * redraws the area items and the coin text and hides the coin tip. Unlocking an area or pressing
 * close starts the hide animation. When that animation ends, OnPanelHideComplete closes the panel,
 * and OnClose removes the subscriptions.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

public class MapPanel : AbstractAnimPanel
{
    [SerializeField]
    Text m_CoinText;
    [SerializeField]
    GameObject m_CoinNotEnoughTip;
    [SerializeField]
    List<AreaItemView> m_AreaItemViewList = new List<AreaItemView>();
    [SerializeField]
    Button m_CloseBtn;

    /// <summary>
    /// Holds one controller for each entry of m_AreaItemViewList, in the same order. It is filled
    /// once in Init and walked by RefreshAreaItems.
    /// </summary>
    List<AreaItemController> m_AreaItemControllerList = new List<AreaItemController>();

    protected override void OnUIInit()
    {
        base.OnUIInit();
        Init();
    }

    void Init()
    {
        // All five ids share HandleEvent, which tells them apart by id. OnClose must unregister
        // the same pairs.
        TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnAreaUnlocked, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnMapPanelShowCoinNotEnoughTip, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnChangeArea, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnShowRatePanel, HandleEvent);

        m_CloseBtn.onClick.AddListener(() =>
        {   
            // This panel is itself registered for OnShowRatePanel, so this send comes back into
            // HandleEvent and may open the rate panel before the map hides.
            TSingleton<EventSystem>.S.Send(EventID.OnShowRatePanel);
            HideSelfWithAnim();
        });
        for (int i = 0; i < m_AreaItemViewList.Count; i++)
        {
            // Each controller's constructor already syncs its view, so the items are drawn as soon
            // as they are created.
            m_AreaItemControllerList.Add(TSingleton<AreaItemFactory>.S.CreateAreaItemController(m_AreaItemViewList[i]));
        }
    }

    /// <summary>
    /// The param values sent with events are not read here; only the id picks the action.
    /// </summary>
    void HandleEvent(int id, params object[] param)
    {
        EventID eventID = (EventID)id;
        if (eventID == EventID.OnAddCoinNum)
        {
            RefreshCoinText();
        }
        else if (eventID == EventID.OnChangeArea)
        {
            RefreshAreaItems();
        }
        else if (eventID == EventID.OnMapPanelShowCoinNotEnoughTip)
        {
            ShowCoinNotEnoughTip();
        }
        else if (eventID == EventID.OnAreaUnlocked)
        {
            // Unlocking an area closes the map: the hide animation runs first, then
            // OnPanelHideComplete closes the panel.
            HideSelfWithAnim();
        }
        else if (eventID == EventID.OnShowRatePanel)
        {
            // The PlayerPrefs flag is set before the panel opens, so the rate panel appears at
            // most once for as long as that key persists.
            if (PlayerPrefs.GetInt("RatePanelShowed", 0) == 0)
            {
                PlayerPrefs.SetInt("RatePanelShowed", 1);
                TMonoSingleton<UIMgr>.S.OpenPanel(EngineUI.RatePanel);
            }
        }
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        OpenDependPanel(EngineUI.MaskPanel);
        // World data can change while the panel is closed, so the items and coins are redrawn on
        // every open.
        RefreshAreaItems();
        RefreshCoinText();
        m_CoinNotEnoughTip.SetActive(false);
    }

    void RefreshAreaItems()
    {
        foreach (var itemCtrl in m_AreaItemControllerList)
        {
            itemCtrl.Refresh();
        }
    }

    void ShowCoinNotEnoughTip()
    {
        m_CoinNotEnoughTip.SetActive(true);

        // Each call schedules its own hide one second later.
        this.CallWithDelay(() =>
        {
            m_CoinNotEnoughTip.SetActive(false);
        }, 1.0f);
    }

    protected override void OnPanelHideComplete()
    {
        base.OnPanelHideComplete();
        CloseSelfPanel();
    }

    /// <summary>
    /// Every event registered in Init is unregistered here.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnAreaUnlocked, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnMapPanelShowCoinNotEnoughTip, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnChangeArea, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnShowRatePanel, HandleEvent);
    }

    private void RefreshCoinText()
    {
        // The raw coin count is passed through StringHelper.MinifyFormat for a compact label.
        m_CoinText.text = StringHelper.MinifyFormat(TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
    }
}
