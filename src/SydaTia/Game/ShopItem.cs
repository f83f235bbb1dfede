/*
 * One shop tile for a prop item. Init reads the item config by id, styles the tile by item kind
 * and wires the buy button. Diamond items are sold for real money through the purchase manager.
 * Other items cost diamonds: they are confirmed in a dialog, and on confirmation the cost is
 * deducted and a purchase event is raised. When the player has too few diamonds, the dialog's
 * button sends a scroll request to the shop instead.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopItem : EventObj
    {
        [SerializeField]
        private Text m_RewardText;
        [SerializeField]
        private Image m_IconImage;
        [SerializeField]
        private Image m_TimeImage;
        [SerializeField]
        private Image m_ItemImage;
        [SerializeField]
        private Image m_BuyDiamondIcon;
        [SerializeField]
        private Button m_BuyBtn;
        [SerializeField]
        private Text m_CostText;

        /// <summary>
        /// Set once by Init and read by the click handler and the price helpers, so Init must run
        /// before any click.
        /// </summary>
        private TDPropItemConfig m_Config;
        private Sprite m_DiamondSprite;
        public void Init(string itemId)
        {
            m_Config = TDPropItemConfigTable.GetData(itemId);
            m_DiamondSprite = TSingleton<SpriteLoader>.S.GetSpriteByName("com_diamond_icon");
            m_IconImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(m_Config.GetAssetName());
            m_IconImage.SetNativeSize();
            switch (m_Config.GetItemEnum)
            {
                // Boost and gold tiles show their diamond cost and a duration formatted from the
                // config's Time.
                case PropItmeEnum.BoostItem:
                    m_ItemImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("shop_boost_bg");
                    m_BuyDiamondIcon.enabled = true;
                    m_TimeImage.enabled = true;
                    m_CostText.text = m_Config.itemCost.ToString();
                    m_RewardText.text = DateFormatHelper.FormatMaxUnitDayOutOne(m_Config.Time);
                  
                    break;
                case PropItmeEnum.Gold:
                    m_ItemImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("shop_gold_bg");
                    m_BuyDiamondIcon.enabled = true;
                    m_TimeImage.enabled = true;
                    m_CostText.text = m_Config.itemCost.ToString();
                    m_RewardText.text = DateFormatHelper.FormatMaxUnitDayOutOne(m_Config.Time);
                    break;
                case PropItmeEnum.Diamond:
                    m_ItemImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("shop_diamond_bg");
                    m_BuyDiamondIcon.enabled = false;
                    m_TimeImage.sprite = m_DiamondSprite;
                    // Diamond tiles hide the diamond cost icon, so the cost text is re-anchored to
                    // the parent's left edge with zero inset and a width of 188.
                    m_CostText.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 188);
                    m_CostText.text = GetPrice();
                    m_RewardText.text = StringHelper.MinifyFormat(GetDiamondNum());
                    break;
                default:
                    break;
            }
            
            // The listener is added on every Init call, so each tile should be initialised only
            // once.
            m_BuyBtn.onClick.AddListener(() =>
            {
                // This branch tests the itemType string, not the enum that the switch above uses.
                if (m_Config.itemType == "Diamond")
                {
                    AudioMgr.S.PlaySoundShoot(TDConstTable.QueryString(ConstType.SOUND_BUTTONCLICK));
                    Log.i(" Buy diamond " + m_Config.itemID);
                     TDPurchase data = TDPurchaseTable.GetData(m_Config.itemID);
                    PurchaseMgr.S.DoPurchase(data);
                }
                else
                {
                    AudioMgr.S.PlaySound("Sound_ButtonClick");
                    // Affordability is checked when the button is pressed; the deduction itself
                    // happens only in the confirm callback.
                    if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetDiamondNum() >= m_Config.itemCost)
                    {
                        UIMgr.S.OpenTopPanel(UIID.ConfirmOneBtnPanel, null, 
                            new ConfirmPanelData(string.Empty, m_Config.GetAssetName(), TDLanguageTable.Get("Confirm_BuyItem_Title"), TDLanguageTable.Get("Discription_"+m_Config.itemID),
                        TDLanguageTable.Get("Confirm_BuyItem_BtnOK"), null, () =>
                            {
                                OnPurchaseSuccess();
                                UIMgr.S.OpenTopPanel(UIID.EffectActivePanel, null, new ConfirmPanelData(string.Empty, m_Config.GetAssetName(), TDLanguageTable.Get("Feedback_ShopPurchase_Title"), string.Empty, TDLanguageTable.Get("Discription_" + m_Config.itemID), null, null));
                            })
                        );
                    }
                    else
                    {
                        UIMgr.S.OpenTopPanel(UIID.ConfirmOneBtnPanel, null, new ConfirmPanelData(string.Empty, "shop_diamond_no",
                       TDLanguageTable.Get("NoDiamond_Title"), TDLanguageTable.Get("NoDiamond_Content"), TDLanguageTable.Get("NoDiamond_BtnShop"), null, () =>
                       {
                           // Asks ShopPanel to tween its scroll view to the 0.75 position.
                           TSingleton<EventSystem>.S.Send<EventID>(EventID.OnShopSrollUpdate,0.75f);
                       }));
                    }
                }

            });
        }

        private string GetPrice()
        {
            TDPurchase data = TDPurchaseTable.GetData(m_Config.itemID);
            if (!string.IsNullOrEmpty(data.localPriceString))
            {
                return data.localPriceString;
            }
            else
            {
                // A store-localized price string wins; otherwise the price is read in hundredths,
                // so 1999 becomes "$19.99".
                return "$" + data.price / 100.0f;
            }
        }

        /// <summary>
        /// 发送以获取相应钻石
        /// </summary>
        private int GetDiamondNum()
        {
            // The number of diamonds comes from the purchase entry keyed by the same item id that
            // the price uses.
            TDPurchase data = TDPurchaseTable.GetData(m_Config.itemID);
            return data.itemNum;
        }

        private void OnPurchaseSuccess()
        {
            m_Config.OnPurchaseSuccess();
            // The cost is removed by adding its negative; for example, 150 diamonds with a cost of
            // 40 leaves 110.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(-m_Config.itemCost);
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnPurchaseItemSuccess);
        }

        /// <summary>
        /// This tile registers no events.
        /// </summary>
        protected override void SetInterestEvent()
        { }
    }
}
