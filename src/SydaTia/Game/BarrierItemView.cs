/*
 * Unity view component that holds the serialized widget references for one barrier row, which has
 * three panels: an unlock panel with a button and cost and time texts, a waiting panel with a
 * progress bar and ad and diamond buttons, and a passed panel with one button. Other code reads
 * the widgets through the getters and turns each panel on or off separately with the three Show
 * methods. Nothing here keeps only one panel visible at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class BarrierItemView : MonoBehaviour
	{
		[SerializeField] private GameObject m_UnlockObj;
		[SerializeField] private GameObject m_WaitObj;
		[SerializeField] private GameObject m_PassObj;

		[SerializeField] private Button m_UnlockBtn;
		[SerializeField] private Text m_UnlockBtnText;
		[SerializeField] private Text m_UnlockCostText;
		[SerializeField] private Text m_UnlockTimeText;

		[SerializeField] private Image m_WaitProgressBar;
		[SerializeField] private Text m_WaitTimeText;
		[SerializeField] private Button m_WaitADBtn;
		[SerializeField] private Text m_WaitADBtnText;
		[SerializeField] private Button m_WaitDiamondBtn;
		[SerializeField] private Text m_WaitDiamondBtnText;

		[SerializeField] private Button m_PassBtn;
		[SerializeField] private Text m_PassBtnText;

		/// <summary>
		/// Red used for the unlock cost text while unlocking is disabled; each component is divided
		/// by 255 because Color takes channels from 0 to 1.
		/// </summary>
		private Color m_DisableColor = new Color(238.0f / 255.0f, 37.0f / 255.0f, 52.0f / 255.0f);

		public Button UnlockBtn { get { return m_UnlockBtn; } }
		public Text UnlockBtnText { get { return m_UnlockBtnText; } }

		public Image WaitProgressBar { get { return m_WaitProgressBar; } }
		public Button WaitADBtn { get { return m_WaitADBtn; } }
		public Text WaitADBtnText { get { return m_WaitADBtnText; } }
		public Button WaitDiamondBtn { get { return m_WaitDiamondBtn; } }
		public Text WaitDiamondBtnText { get { return m_WaitDiamondBtnText; } }

		public Button PassBtn { get { return m_PassBtn; } }
		public Text PassBtnText { get { return m_PassBtnText; } }

		public Text UnlockCost { get { return m_UnlockCostText; } }
		public Text UnlockTotalTime { get { return m_UnlockTimeText; } }
		public Text WaitTime { get { return m_WaitTimeText; } }

		public void ShowUnlockObj(bool show)
		{
			m_UnlockObj.SetActive(show);
		}

		public void ShowWaitProgressObj(bool show)
		{
			m_WaitObj.SetActive(show);
		}

		public void ShowWaitDoneObj(bool show)
		{
			m_PassObj.SetActive(show);
		}

		/// <summary>
		/// Only recolours: a grey button image and a red cost text when disabled. The Button itself
		/// stays interactable.
		/// </summary>
		public void SetUnlockBtnEnabled(bool enable)
		{
			m_UnlockBtn.GetComponent<Image>().color = enable ? Color.white : Color.gray;
			m_UnlockCostText.color = enable ? Color.white : m_DisableColor;
		}
	}
}
