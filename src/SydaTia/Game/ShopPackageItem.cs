using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Shop list entry for one package. Init fills its visuals from the package config and wires up
    /// its button. The entry hides and destroys itself when a purchase of its package is announced.
    /// </summary>
    public class ShopPackageItem : MonoBehaviour
    {
        [SerializeField] private Button m_Btn;

        [SerializeField] private Image m_BgImg;
        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_OffCountText;
        [SerializeField] private Text m_OffDesText;

        private TDPackageItemConfig m_Config;
        private ShopGroupItem m_Group;

        /// <summary>
        /// Looks up the package config by configId. purchaseId is only captured by the click
        /// handler, which passes it to the package panel together with the config.
        /// </summary>
        public void Init(string configId, string purchaseId, ShopGroupItem group)
        {
            m_Config = TDPackageItemConfigTable.GetData(configId);

            m_BgImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(m_Config.packageID);
            m_TitleText.text = TDLanguageTable.Get("Title_" + m_Config.packageID);

            // Only the exact type string "SpecialOffer" shows the discount badge. Every other type
            // sets both badge texts to empty.
            if (m_Config.packageType == "SpecialOffer")
            {
                m_OffCountText.text = "80%";
                m_OffDesText.text = TDLanguageTable.Get("ShopPanel_Discount");
                
            }
            else
            {
                m_OffCountText.text = string.Empty;
                m_OffDesText.text = string.Empty;
            }

            m_Btn.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound("Sound_ButtonClick", false, null, -1);

                UIMgr.S.OpenTopPanel(UIID.ShopPackagePanel, null, m_Config, purchaseId);
            });

            m_Group = group;

            // This registration pairs with the UnRegister in OnDestroy.
            EventSystem.S.Register(EventID.OnBuyPackageSuccess, HandleEvent);
        }
        
        private void HandleEvent(int id, params object[] param)
        {
            if (id == (int)EventID.OnBuyPackageSuccess)
            {
                // The event's first argument is read as the bought package's ID string and matched
                // against this entry's packageID.
                if (param != null && (string)param[0] == m_Config.packageID)
                {
                    // Deactivating hides the entry at once, because Unity's Destroy only takes
                    // effect at the end of the frame.
                    gameObject.SetActive(false);

                    Destroy(gameObject);

                    Log.i("active " + gameObject.activeSelf);
                }
            }
        }

        private void OnDestroy()
        {
            EventSystem.S.UnRegister(EventID.OnBuyPackageSuccess, HandleEvent);
        }
    }
}
