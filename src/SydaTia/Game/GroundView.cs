/*
 * Holds inspector-assigned references to the ground's UI pieces and exposes them through
 * properties for GroundController to use. AdIncreaseIncomeEffect and ArrowImg are read-only; the
 * rest also have setters.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GroundView : MonoBehaviour
    {
        [SerializeField] private Button m_BtnBg;
        [SerializeField] private Button m_BtnUpgrade;
        [SerializeField] private Text m_TextLevel;
        [SerializeField] private Text m_TextLevelTitle;
        /// <summary>
        /// Workers are parented here, and its active state gates the background tap and is toggled
        /// by guide progress.
        /// </summary>
        [SerializeField] private Transform m_FellowParent;
        [SerializeField] private Transform m_FoodPos;
        [SerializeField] private Transform m_KingPos;
        
        /// <summary>
        /// Read by GroundController through its RectTransform's anchoredPosition3D, so this object
        /// must carry a RectTransform.
        /// </summary>
        [SerializeField] private Transform m_FellowSpawnPos;

        /// <summary>
        /// Turned on and off every frame by GroundController, based on whether ad boost time
        /// remains.
        /// </summary>
        [SerializeField] private GameObject m_AdIncreaseIncomeEffect;
        [SerializeField] private Image m_Arrow;

        public GameObject AdIncreaseIncomeEffect
        {
            get { return m_AdIncreaseIncomeEffect; }
        }

        public Button BtnBg
        {
            get { return m_BtnBg; }
            set { m_BtnBg = value; }
        }

        public Button BtnUpgrade
        {
            get { return m_BtnUpgrade; }
            set { m_BtnUpgrade = value; }
        }

        public Text TextLevel
        {
            get { return m_TextLevel; }
            set { m_TextLevel = value; }
        }

        public Text TextLevelTitle
        {
            get { return m_TextLevelTitle; }
            set { m_TextLevelTitle = value; }
        }

        public Transform FellowParent
        {
            get { return m_FellowParent; }
            set { m_FellowParent = value; }
        }

        public Transform KingPos
        {
            get { return m_KingPos; }
            set { m_KingPos = value; }
        }

        public Transform FellowSpawnPos
        {
            get { return m_FellowSpawnPos; }
            set { m_FellowSpawnPos = value; }
        }

        public Transform FoodPos
        {
            get { return m_FoodPos; }
            set { m_FoodPos = value; }
        }

        public Image ArrowImg
        {
            get { return m_Arrow; }
        }
    }
}
