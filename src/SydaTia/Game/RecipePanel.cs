/*
 * Shows the recipe collection: coin and diamond totals, unlocked recipes counted out of 30, and
 * icons for each unlocked block. UI init caches the player data and subscribes to coin and diamond
 * changes. It then fills the header and icons and draws the totals. Either event redraws both
 * totals, the close button hides the panel with animation, the end of the hide animation closes
 * it, and closing removes both subscriptions.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RecipePanel : AbstractAnimPanel
    {
        [SerializeField]
        Text m_CoinNumText;
        [SerializeField]
        Text m_DiamondNumText;

        [SerializeField]
        Button m_CloseBtn;
        [SerializeField]
        ScrollRect m_ScrollRect;

        [SerializeField]
        Text m_RecipeTitleText;
        [SerializeField]
        Text m_CountryNameText;
        [SerializeField]
        Text m_RecipeCountText;

        PlayerInfoData m_Data;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            // Cached once. RefreshTopText reads both totals from this object.
            m_Data = TSingleton<GameDataMgr>.S.GetPlayerInfoData();

            Init();

            RefreshTopText();
        }

        private void Init()
        {
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddDiamondNum, HandleEvent);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddCoinNum, HandleEvent);


            // The highest unlocked block id serves as the recipe count, shown against a fixed
            // total of 30.
            int maxRecipeCount = TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId();
            m_RecipeTitleText.text = "Recipe";
            m_CountryNameText.text = string.Empty;
            m_RecipeCountText.text = maxRecipeCount + "/30";

            m_CloseBtn.onClick.AddListener(() => {
                HideSelfWithAnim();
            });

            // Icons load only here, so OnPanelOpen does not refresh them.
            LoadImg();
        }

        private void HandleEvent(int id, params object[] param)
        {
            EventID eventId = (EventID)id;

            // Both events run the same refresh, which redraws coins and diamonds together. Other
            // IDs fall through with no effect.
            switch (eventId)
            {
                case EventID.OnAddCoinNum:
                case EventID.OnAddDiamondNum:
                    {
                        RefreshTopText();
                    }
                    break;
            }
        }

        private void RefreshTopText()
        {
            m_CoinNumText.text = StringHelper.MinifyFormat(m_Data.GetCoinNum());
            m_DiamondNumText.text = StringHelper.MinifyFormat(m_Data.GetDiamondNum());
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            this.OpenDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }

        protected override void OnClose()
        {
            base.OnClose();

            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddDiamondNum, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddCoinNum, HandleEvent);
        }

        #region UI View
        /// <summary>
        /// Slot i shows block i + 1, so the list order must follow block ids. The list must hold at
        /// least as many entries as the highest unlocked block id, or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [SerializeField]
        List<RecipeIconView> m_IconViewList = new List<RecipeIconView>();

        int m_LastLoadImgId = -1;

        private void LoadImg()
        {
            int maxUnlockedBlockId = TSingleton<GameDataMgr>.S.GetWorldData().GetMaxUnlockedBlockId();

            // Block ids start at 1. With a highest id of 3, blocks 1 to 3 fill slots 0 to 2, and
            // later slots keep their existing sprites.
            for (int i = 0; i < maxUnlockedBlockId; i++)
            {
                WorldData.BlockItemData itemData = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(i + 1);

                string spriteName = itemData.GetFoodImageName();

                m_IconViewList[i].IconImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(spriteName);
                // Each loaded icon is drawn at 0.7 of its scale on all three axes.
                m_IconViewList[i].IconImg.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
        #endregion UI View
    }
}
