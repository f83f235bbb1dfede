/*
 * Scene component for one area on the map. Its serialized country and area ids select the world
 * data record that AreaItemController looks up, and read-only properties give the controller its
 * buttons. The Show methods switch whole GameObjects on and off, while EnableAreaBtn switches only
 * the area button component.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AreaItemView : MonoBehaviour
    {
        /// <summary>
        /// The two ids below must name an existing country and area in world data, because the
        /// controller looks them up as soon as it is built.
        /// </summary>
        [SerializeField]
        private int m_CountryId;
        [SerializeField]
        private int m_AreaId;
        [SerializeField]
        private PolygonButton m_AreaBtn;
        [SerializeField]
        private Button m_UnlockBtn;
        [SerializeField]
        private Button m_EnterBtn;
        [SerializeField]
        private Text m_UnlockCostText;
        [SerializeField]
        private GameObject m_FocusTip;
        [SerializeField]
        private Text m_OfflineRewardText;

        private WorldData.AreaItemData m_AreaData;

        public int CountryId { get { return m_CountryId; } }
        public int AreaId { get { return m_AreaId; } }
        public PolygonButton AreaBtn { get { return m_AreaBtn; } }
        public Button UnlockBtn { get { return m_UnlockBtn; } }
        public Button EnterBtn { get { return m_EnterBtn; } }
        public Text UnlockCostText { get { return m_UnlockCostText; } }
        public Text OfflineRewardText { get { return m_OfflineRewardText; } }
        public GameObject FocusTip { get { return m_FocusTip; } }

        public void ShowUnlockBtn(bool show)
        {
            m_UnlockBtn.gameObject.SetActive(show);
        }

        public void ShowEnterBtn(bool show)
        {
            m_EnterBtn.gameObject.SetActive(show);
        }

        public void EnableAreaBtn(bool enable)
        {
            // Only the component is disabled; the area's GameObject stays visible.
            m_AreaBtn.enabled = enable;
        }

        public void ShowUnlockText(string text)
        {
            m_UnlockCostText.text = text;
        }

        public void ShowFocusTip(bool show)
        {
            m_FocusTip.SetActive(show);
        }

        public void ShowOfflineRewardText(bool show, string text = "")
        {
        }
    }
}
