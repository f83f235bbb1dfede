/*
 * Shows one stored inventory entry as a row with an icon, remaining time, a count and a use
 * button, and runs the two-step use flow. Init wraps the raw entry in an IConsumble chosen by the
 * item type in the prop config, and InitUI and UpdateUI then fill the row from that wrapper.
 * Clicking opens a one-button confirm panel. Confirming opens the feedback panel, applies the item
 * and destroys the row.
 */
using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
    [SerializeField] private Text m_TimeText;
    [SerializeField] private Image m_IconImg;
    [SerializeField] private Button m_Btn;
    [SerializeField] private Text m_BtnText;
    [SerializeField] private Text m_CountText;

    private SydaTia.Game.IConsumble m_Data;
    
    public void Init(SydaTia.Game.InventoryItemData data)
    {
        // Enum.Parse throws if the config's itemType string matches no PropItmeEnum member. Only
        // BoostItem and Gold produce a wrapper below.
        var type =Enum.Parse(typeof(SydaTia.Game.PropItmeEnum), SydaTia.Game.TDPropItemConfigTable.GetData(data.id).itemType);
        switch ((SydaTia.Game.PropItmeEnum)type)
        {
            case SydaTia.Game.PropItmeEnum.BoostItem:
                m_Data = new SydaTia.Game.BoostItemData(data.id, data.count);
                break;
            case SydaTia.Game.PropItmeEnum.Gold:
                m_Data = new SydaTia.Game.GoldItemData(data);
                break;
        }

        m_Btn.onClick.AddListener(delegate
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(SydaTia.Game.UIID.ConfirmOneBtnPanel, null, 
                new SydaTia.Game.ConfirmPanelData(string.Empty, m_Data.GetIconName(), TDLanguageTable.Get("Confirm_UseProp_Title"),
                    TDLanguageTable.Get("Discription_"+m_Data.Id), TDLanguageTable.Get("Confirm_UseProp_BtnOK"), null,
                    delegate
                    {
                        Log.i("use item " + m_Data.Id);
                        // The feedback text goes in the button-text slot of ConfirmPanelData,
                        // which EffectActivePanel shows as its confirm text. A boost item puts its
                        // rate in front, so rate 2 gives "2" followed by the localized feedback
                        // content.
                        TMonoSingleton<UIMgr>.S.OpenTopPanel(SydaTia.Game.UIID.EffectActivePanel, null, 
                            new SydaTia.Game.ConfirmPanelData(string.Empty, m_Data.GetIconName(), TDLanguageTable.Get("Feedback_UseProp_Title"),
                                string.Empty, m_Data is SydaTia.Game.BoostItemData ? ((SydaTia.Game.BoostItemData)m_Data).GetBoostRate()+TDLanguageTable.Get("Feedback_UseProp_Content")
                                    : TDLanguageTable.Get("Discription_"+m_Data.Id),
                                null, null));
                        // DoUse runs after the feedback panel is opened. For a boost item it sends
                        // OnUseBoostItem, which makes InventoryPanel rebuild its rows.
                        m_Data.DoUse();
                        Destroy(gameObject);
                    }));
        });
        
        InitUI();
        UpdateUI();
    }

    void InitUI()
    {
        m_IconImg.sprite = TSingleton<SydaTia.Game.SpriteLoader>.S.GetSpriteByName(m_Data.GetIconName());
        m_BtnText.text = "USE";
    }
    
    void UpdateUI()
    {
        switch (m_Data.ConsumeType)
        {
            case SydaTia.Game.PropItmeEnum.BoostItem:
                var boostItem = (SydaTia.Game.BoostItemData)m_Data;
                m_TimeText.text = DateFormatHelper.FormatMaxUnitDayOutOne(boostItem.GetTime());
                m_CountText.text = m_Data.Count.ToString();
                break;
            case SydaTia.Game.PropItmeEnum.Gold:
                break;
        }
    }
}
