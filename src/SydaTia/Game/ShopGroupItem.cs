/*
 * One titled section of the shop. Init instantiates a package or item entry for each config row
 * under two roots, rebuilds the layouts and subscribes to package purchases. When a package that
 * belongs to this section is bought, the section rebuilds its layout and removes itself if no
 * active package and no item is left. It then tells the shop that its size changed, so the shop
 * can relayout its sections. The subscription is dropped in OnDestroy.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopGroupItem : MonoBehaviour
    {
        public int ItemCount
        {
            get
            {
                return itemCount;
            }
            set
            {
                this.itemCount = value;
            }
        }

        [SerializeField]
        private Text m_TitleText;
        [SerializeField]
        private Transform m_PackageRoot;
        [SerializeField]
        private Transform m_ItemRoot;
        [SerializeField]
        private Image m_EffectBg;

        /// <summary>
        /// Counts every entry that Init instantiates, packages and items alike, and numbers the
        /// object names; for example, a package followed by an item become "ShopPackageItem1" and
        /// "ShopItem2".
        /// </summary>
        private int itemCount;
        private List<TDShopConfig> m_Configs;
        public void Init(List<TDShopConfig> configs, ResLoader loader,string title)
        {
            m_Configs = configs;
            m_TitleText.text = title;
            for (int i = 0; i < m_Configs.Count; i++)
            {
                if (m_Configs[i].itemType == "Package")
                {
                    // The effect background turns on for any package row, even one that is skipped
                    // below as already bought.
                    m_EffectBg.enabled = true;
                    if (TSingleton<GameDataMgr>.S.GetGameData().buyPackageIdList.Contains(m_Configs[i].itemContent)) { continue; }
                    GameObject obj = loader.LoadSync("ShopPackageItem") as GameObject;
                    obj = Instantiate(obj, m_PackageRoot, false);
                    this.itemCount++;
                    obj.transform.SetParent(m_PackageRoot);
                    obj.GetComponent<ShopPackageItem>().Init(m_Configs[i].itemContent, m_Configs[i].packPurchaseID,this);
                    obj.name = "ShopPackageItem" +itemCount; 

                }
                else if (m_Configs[i].itemType == "Item")
                {
                    GameObject obj = loader.LoadSync("ShopItem") as GameObject;
                    obj = Instantiate(obj, m_ItemRoot, false);
                    this.itemCount++;
                    obj.GetComponent<ShopItem>().Init(m_Configs[i].itemContent);
                    obj.name = "ShopItem" + itemCount;
                }
            }
            // The inner roots are rebuilt before this object, so its own size is computed from
            // children that already have their sizes.
            m_ItemRoot.GetComponent<GrideLayout>().BuildChild();
            m_ItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
            m_PackageRoot.GetComponent<VerticalLayout>().BuildChild();
            m_PackageRoot.GetComponent<ContentSizeFitter>().BuildRect();
            this.GetComponent<VerticalLayout>().BuildChild();
            this.GetComponent<ContentSizeFitter>().BuildRect();
            TSingleton<EventSystem>.S.Register(EventID.OnBuyPackageSuccess, HandleEvent);
        }

        private void HandleEvent(int id, params object[] param)
        {
            if (id != (int)EventID.OnBuyPackageSuccess) { return; }
            if (param == null) { return; }
            for (int i=0;i< m_Configs.Count; i++)
            {
                // param[0] must be the package id string; every section receives each purchase
                // event, and only a section whose configs contain that id reacts.
                if ((string)param[0] == m_Configs[i].itemContent)
                {
                    m_PackageRoot.GetComponent<VerticalLayout>().BuildChild();
                    m_PackageRoot.GetComponent<ContentSizeFitter>().BuildRect();
                    this.GetComponent<VerticalLayout>().BuildChild();
                    this.GetComponent<ContentSizeFitter>().BuildRect();
                    // Counts the active package children: with three children of which two are
                    // inactive, count is 1 and the section stays.
                    int count = m_PackageRoot.childCount;
                    for (int j=0;j< m_PackageRoot.childCount; j++)
                    {
                        if (!m_PackageRoot.GetChild(j).gameObject.activeSelf)
                        {
                            count--;
                        }
                    }
                    if (count == 0&&m_ItemRoot.childCount==0)
                    {
                        // Deactivating first hides the section at once, since Destroy only takes
                        // effect at the end of the frame.
                        this.gameObject.SetActive(false);
                        Destroy(this.gameObject);
                    }
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnShopGroupSizeChange);
                }
            }
            
      
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBuyPackageSuccess, HandleEvent);
        }
    }

}
