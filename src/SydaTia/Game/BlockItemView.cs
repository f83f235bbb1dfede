/*
 * Unity view component that holds the serialized references for one block row: background, name
 * and level texts, the upgrade panel with its button and arrow, and the unlock panel with coin and
 * diamond buttons and their costs. The controller and the state classes read these through the
 * getters and switch the panels themselves. The only behaviour here is toggling the upgrade
 * arrow's GameObject.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BlockItemView : MonoBehaviour
    {
        [SerializeField] private Image m_BgImg;
		[SerializeField] private Text m_BlockNameText;

		[SerializeField] private Button m_UpgradeBtn;
        [SerializeField] private Button m_UnlockCoinBtn;
		[SerializeField] private Button m_UnlockDiamondBtn;

		/// <summary>
		/// Panel parents: Unlocked enables UpgradeObj, Locked enables UnlockBlockObj, and Hide
		/// turns both off. The controller also passes UpgradeObj when loading the content prefab.
		/// </summary>
		[SerializeField] private Transform m_UpgradeObj;
        [SerializeField] private Transform m_UnlockBlockObj;

        [SerializeField] private Text m_UpgradeBtnText;
		[SerializeField] private Text m_UnlockCostCoinText;
		[SerializeField] private Text m_UnlockCostDiamondText;

        [SerializeField] private Text m_LevelText;
		[SerializeField] private Text m_LevelTitleText;

		[SerializeField] private Text m_GoldUnlockTitle;
		[SerializeField] private Text m_DiamondUnlockTitle;
        [SerializeField] private Image m_UpgradeArrowImg;

        public Text BlockNameText { get { return m_BlockNameText; } }

		public Button UpgradeBtn { get { return m_UpgradeBtn; } }
        public Button UnlockCoinBtn { get { return m_UnlockCoinBtn; } }
        
		public Transform UpgradeObj { get { return m_UpgradeObj; } }
        public Transform UnlockBlockObj { get { return m_UnlockBlockObj; } }

        public Text UpgradeBtnText { get { return m_UpgradeBtnText; } }
		public Text UnlockCostCoinText { get { return m_UnlockCostCoinText; } }

        public Text LevelText { get { return m_LevelText; } }
		public Text LevelTitleText { get { return m_LevelTitleText; } }

		public Image BgImg { get { return m_BgImg; } }

		public Button UnlockDiamondBtn { get { return m_UnlockDiamondBtn; } }
		public Text UnlockCostDiamondText { get { return m_UnlockCostDiamondText; } }

		public Text GoldUnlockTitle { get { return m_GoldUnlockTitle; } }
		public Text DiamondUnlockTitle { get { return m_DiamondUnlockTitle; } }
        public Image UpgradeArrowImg { get { return m_UpgradeArrowImg; } }
        public void ShowUpgradeArrow(bool show)
        {
            m_UpgradeArrowImg.gameObject.SetActive(show);
        }
    }
}
