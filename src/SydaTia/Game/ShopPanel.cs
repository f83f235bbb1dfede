/*
 * Main shop screen. On first init it allocates a resource loader, subscribes to currency, layout
 * and scroll events, shows the coin and diamond totals, and builds up to four shop sections from
 * the config tables. The sections share the panel's loader and report size changes back, and the
 * panel answers by relayouting their root. Other code can move the scroll view by sending a scroll
 * event or by passing a float when opening the panel. On close it stops the scroll tween, recycles
 * the loader, unsubscribes from everything it registered and announces the close.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_CoinNumText;

        [SerializeField]
        private Text m_DiamondNumText;

        [SerializeField]
        private Button m_CloseBtn;

        [SerializeField]
        private ScrollRect m_ScrollRect;

        [SerializeField]
        private Transform m_GroupItemRoot;

        private PlayerInfoData m_Data;

        /// <summary>
        /// Allocated in OnUIInit, handed to each section through Loader, and recycled in OnClose.
        /// </summary>
        private ResLoader m_Loader;
        public ResLoader Loader
        {
            get
            {
                return m_Loader;
            }
        }

        /// <summary>
        /// Holds the latest scroll tween, which is killed on close so it stops driving the
        /// ScrollRect.
        /// </summary>
        private Tweener m_Tweener;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Data = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            m_Loader = ResLoader.Allocate("Shop");
            Init();
            RefreshTopText();
            CreatShopGroupItem();
            // Sent after the sections exist, so listeners see a filled shop.
            TSingleton<EventSystem>.S.Send(EventID.OnShopPanelShowed);
        }

        private void Init()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnAddDiamondNum, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnShopGroupSizeChange, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnShopSrollUpdate, HandleEvent);
            m_CloseBtn.onClick.AddListener(() => {
                AudioMgr.S.PlaySound("Sound_Close");
                HideSelfWithAnim();
            });
        }

        private void HandleEvent(int id, params object[] param)
        {
            switch ((EventID)id)
            {
                // Coin changes fall through to the diamond case; both only redraw the totals.
                case EventID.OnAddCoinNum:
      
                case EventID.OnAddDiamondNum:
                    RefreshTopText();
                    break;
                case EventID.OnShopGroupSizeChange:
                    m_GroupItemRoot.GetComponent<VerticalLayout>().BuildChild();
                    m_GroupItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
                    break;
                case EventID.OnShopSrollUpdate:
                    // param[0] must be a boxed float; unboxing an int such as 1 instead of 1f
                    // throws InvalidCastException.
                    UpdateSrollPos((float)param[0]);
                    break;
            }




        }

        private void RefreshTopText()
        {
            // Both totals are shortened by StringHelper.MinifyFormat before they are shown.
            m_CoinNumText.text = StringHelper.MinifyFormat(m_Data.GetCoinNum());
            m_DiamondNumText.text=StringHelper.MinifyFormat(m_Data.GetDiamondNum());
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel,-1);
            if (args != null)
            {
                // The optional first argument is the vertical scroll target; opening with no args
                // leaves the scroll position as it is.
                float position = (float)args[0];
                UpdateSrollPos(position);
            }
        }
        /// <summary>
        /// 更新滑动视图
        /// </summary>
        private void UpdateSrollPos(float value=1)
        {
            // Only the most recent tween is kept, and it is the one OnClose kills.
            m_Tweener=DoTweenExtend.DoScrollVertical(this.m_ScrollRect, value, 0.5f);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Stops the scroll tween before the loader and the listeners are released.
            m_Tweener.Kill();
            m_Tweener = null;
            m_Loader.Recycle2Cache();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddDiamondNum, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnShopGroupSizeChange, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnShopSrollUpdate, HandleEvent);
            TSingleton<EventSystem>.S.Send(EventID.OnShopPanelClosed);
        }
        /// <summary>
        /// 创建ShopGroupItem
        /// </summary>
        private void CreatShopGroupItem()
        {
            GameObject groupPrefab = this.Loader.LoadSync("ShopGroupItem") as GameObject;
          
            GameObject itemObj;
            bool isSolded = false;
            for(int i=0;i<TDShopConfigTable.block1List.Count; i++)
            {
                if (TSingleton<GameDataMgr>.S.GetGameData().buyPackageIdList.Contains(TDShopConfigTable.block1List[i].itemContent)) 
                {
                    isSolded = true;
                }
                else
                {
                    isSolded = false;
                }
            }
            // The special section is built only when isSolded ends up false; sections are
            // instantiated in this order, which fixes their order under m_GroupItemRoot.
            if (!isSolded)
            {
                itemObj = Instantiate(groupPrefab, m_GroupItemRoot, false);
                itemObj.GetComponent<ShopGroupItem>().Init(TDShopConfigTable.block1List, Loader, TDLanguageTable.Get("ShopPanel_SpecialBanner"));
                itemObj.name = "ShopGroupItem1";
            }
         
            // The diamond, boost and instant gold sections are always created, each with its own
            // object name.
            itemObj = Instantiate(groupPrefab, m_GroupItemRoot, false);
            itemObj.GetComponent<ShopGroupItem>().Init(TDShopConfigTable.block2List, Loader, TDLanguageTable.Get("ShopPanel_DiamondBanner"));
            itemObj.name = "ShopGroupItem2"; 
            itemObj = Instantiate(groupPrefab, m_GroupItemRoot, false);
            itemObj.GetComponent<ShopGroupItem>().Init(TDShopConfigTable.block3List, Loader, TDLanguageTable.Get("ShopPanel_BoostBanner"));
            itemObj.name = "ShopGroupItem3";
            itemObj = Instantiate(groupPrefab, m_GroupItemRoot, false);
            itemObj.GetComponent<ShopGroupItem>().Init(TDShopConfigTable.block4List, Loader, TDLanguageTable.Get("ShopPanel_InstantGoldBanner"));
            itemObj.name = "ShopGroupItem4";
            // Relayout runs after all sections have finished Init, so the root size includes each
            // section's final height.
            m_GroupItemRoot.GetComponent<VerticalLayout>().BuildChild();
            m_GroupItemRoot.GetComponent<ContentSizeFitter>().BuildRect();

        }



        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnBuyPackageSuccess,"Package_1001");
            }
        }
    }

}
