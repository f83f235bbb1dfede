/*
 * Shows a purchasable bundle. On open it fills the title, the background, one row per bundle item
 * and the price from a package config and a purchase id passed as arguments. Its buy button starts
 * a store purchase for that same id. The id is stored on open and read later by the click handler,
 * so the panel must be opened before any click. Closing plays the hide animation and then closes
 * the panel once it finishes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;
using UnityEngine.Events;

/// <summary>
/// Slots for one bundle row, filled by index from the package config's item list.
/// </summary>
[System.Serializable]
public class PackageUIItem
{
    public GameObject uiObj;
    public Text describeText;
    public Text countText;
    public Image iconImg;
}

public class ShopPackagePanel : AbstractAnimPanel
{
    // 购买按钮
    [SerializeField]
    private Button m_Btn;

    [SerializeField]
    private Button m_CloseBtn;

    [SerializeField]
    private PackageUIItem[] m_ItemList;

    [SerializeField]
    private Text m_TitleText;

    [SerializeField]
    private Text m_DecribeText;

    [SerializeField]
    private Text m_PriceText;

    [SerializeField]
    private Image m_Bg;


    private TDPackageItemConfig m_Config;

    /// <summary>
    /// Set in OnPanelOpen and read both there and by the buy button; when args is null it keeps the
    /// value from an earlier open.
    /// </summary>
    private string m_PurchaseId;
    protected override void OnUIInit()
    {
        base.OnUIInit();
        m_Btn.onClick.AddListener(() =>
        {
            AudioMgr.S.PlaySound("Sound_ButtonClick");
            PurchaseMgr.S.DoPurchase(TDPurchaseTable.GetData(m_PurchaseId));
        });
        m_CloseBtn.onClick.AddListener(() => {
            AudioMgr.S.PlaySound("Sound_Close");
            HideSelfWithAnim();
        });
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        if (args != null)
        {
            m_Config = args[0] as TDPackageItemConfig;
            m_PurchaseId = args[1] as string;
            m_Bg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("shop_package_bg_" + m_Config.packageID);
            m_TitleText.text = TDLanguageTable.Get("Title_"+m_Config.packageID);
            // Rows are filled by index, so m_ItemList and itemCountList need at least as many
            // entries as itemList; every row after the first has its icon scaled to half after
            // SetNativeSize.
            for (int i=0;i<m_Config.itemList.Count;i++)
            {
                m_ItemList[i].uiObj.SetActive(true);
                m_ItemList[i].describeText.text = TDLanguageTable.Get(m_Config.itemList[i].itemDescription);
                m_ItemList[i].countText.text = "x" + m_Config.itemCountList[i].ToString();
                m_ItemList[i].iconImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(m_Config.itemList[i].GetAssetName());
                m_ItemList[i].iconImg.SetNativeSize();
                if (i > 0)
                {
                    m_ItemList[i].iconImg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
            }
        }
        m_DecribeText.text = "package panel";
        TDPurchase data = TDPurchaseTable.GetData(m_PurchaseId);
        string costString = string.Empty;
        if (!string.IsNullOrEmpty(data.localPriceString))
        {
            costString = data.localPriceString;
        }
        else
        {
            // The price is stored in hundredths: 499 gives "$4.99", while 100 gives "$1" because
            // the float is concatenated without a format.
            costString = "$" + data.price / 100.0f;
        }
        m_PriceText.text = costString;

    }

    protected override void OnPanelHideComplete()
    {
        base.OnPanelHideComplete();
        CloseSelfPanel();
    }
}
