/*
 * Inventory screen that lists active boosts and stored items along with the combined boost
 * multiplier. OnUIInit runs once. It caches the shared InventoryData, allocates a resource loader
 * that OnClose recycles, wires the close and shop buttons, registers for use, purchase and boost
 * timeout events, and builds the rows. Each of those events rebuilds both lists and the
 * multiplier. OnPanelOpen refreshes the multiplier and announces OnInventoryPanelShowed.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class InventoryPanel : AbstractAnimPanel
    {
        #region SerializeField

        [SerializeField] private Text m_TitleText;
        [SerializeField] private Transform m_InUseItemRoot;
        [SerializeField] private Transform m_SaveItemRoot;
        [SerializeField] private Text m_InventoryTitleText;
        [SerializeField] private Text m_AllBoostRateText;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Button m_ShopBtn;
        [SerializeField] private Text m_ShopItemText;
        [SerializeField] private Image m_NoBoostImg;
        [SerializeField] private Text m_NoBoostText;

        #endregion

        /// <summary>
        /// Shared inventory state. Every rebuild reads inUseList and inventoryList from it.
        /// </summary>
        InventoryData m_data;

        ResLoader m_Loader;

        #region AbstractPanel

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_data = TSingleton<GameDataMgr>.S.GetInventoryData();
            m_Loader = ResLoader.Allocate("Inventory");
            m_TitleText.text = TDLanguageTable.Get("PropPanel_Title");
            m_InventoryTitleText.text = TDLanguageTable.Get("PropPanel_InventoryBanner");
            m_ShopItemText.text = TDLanguageTable.Get("PropPanel_OpenShopButton");

            m_CloseBtn.onClick.AddListener(delegate
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
                HideSelfWithAnim();
            });

            m_ShopBtn.onClick.AddListener(delegate
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null, 0f);
            });
            RegisterEvent(EventID.OnUseBoostItem, HandleEvent);
            RegisterEvent(EventID.OnPurchaseItemSuccess, HandleEvent);
            RegisterEvent(EventID.OnBoostItemTimeOut, HandleEvent);
            BuildItems();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1, null);
            RefreshAllBoostRate();
            TSingleton<EventSystem>.S.Send(EventID.OnInventoryPanelShowed);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_Loader.Recycle2Cache();
        }

        #endregion

        void HandleEvent(int id, params object[] param)
        {
            var eventID = (EventID) id;
            switch (eventID)
            {
                // All three events lead to the same full rebuild and multiplier refresh.
                case EventID.OnUseBoostItem:
                    BuildItems();
                    RefreshAllBoostRate();
                    break;
                case EventID.OnPurchaseItemSuccess:
                case EventID.OnBoostItemTimeOut:
                    BuildItems();
                    RefreshAllBoostRate();
                    break;
            }
        }

        private void RefreshAllBoostRate()
        {
            var isWatchAd = TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetAdBoostTime()>0;
            // An active ad boost doubles the displayed multiplier. A combined item rate of 3 with
            // ad time left shows "=x6", and without ad time it shows "=x3".
            double adBoostFactor = isWatchAd?2:1;
            m_AllBoostRateText.text = "=x"+ adBoostFactor * m_data.GetAllBoostRate();
        }

        void BuildItems()
        {
            //Build InUseItems
            for (int i = 0; i < m_InUseItemRoot.childCount; i++)
            {
                // Destroy only removes objects at the end of the frame, so the loop still sees
                // every child. Deactivating them first hides them at once.
                m_InUseItemRoot.GetChild(i).gameObject.SetActive(false);
                Destroy(m_InUseItemRoot.GetChild(i).gameObject);
            }

            for (int i = 0; i < m_data.inUseList.Count; i++)
            {
                var item = m_Loader.LoadSync("InUseItem") as GameObject;
                item = Instantiate(item, m_InUseItemRoot, false);
                item.GetComponent<InUseItem>().Init(m_data.inUseList[i]);
            }

            // With no active boost, the placeholder image and tip are shown. Otherwise the image
            // is hidden and the tip text is replaced.
            if (m_data.inUseList.Count == 0)
            {
                m_NoBoostImg.enabled = true;
                m_NoBoostText.text = TDLanguageTable.Get("PropPanel_NoActiveTip");
            }
            else
            {
                m_NoBoostImg.enabled = false;
                m_NoBoostText.text = TDLanguageTable.Get(string.Empty);
            }
 
            //Build InventoryItems
            for (int i = 1; i < m_SaveItemRoot.childCount; i++)
            {
                // This loop starts at index 1, so the first child of the stored-item root is kept
                // across rebuilds.
                m_SaveItemRoot.GetChild(i).gameObject.SetActive(false);
                Destroy(m_SaveItemRoot.GetChild(i).gameObject);
            }
            
            for (int i = 0; i < m_data.inventoryList.Count; i++)
            {
                var item = m_Loader.LoadSync("InventoryItem") as GameObject;
                item = Instantiate(item, m_SaveItemRoot, false);
                // Each InventoryItem wires its own use flow. Using a boost item sends
                // OnUseBoostItem, which comes back to HandleEvent as a full rebuild.
                item.GetComponent<InventoryItem>().Init(m_data.inventoryList[i]);
            }

            // Layouts and content sizes are rebuilt only after all rows are added, so both roots
            // are arranged and sized for the new rows.
            m_InUseItemRoot.GetComponent<GrideLayout>().BuildChild();
            m_InUseItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
            m_SaveItemRoot.GetComponent<GrideLayout>().BuildChild();
            m_SaveItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
        }
    }
}
