using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The request to rate the game (EngineUI.RatePanel). Rate hands on to RateMgr and records
    /// the answer (PlayerPrefs "rate" = -1), so the game asks the store no more; Later just closes.
    /// </summary>
    public class RatePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_RateBtn;
        [SerializeField]
        private Button m_LaterBtn;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_RateBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<RateMgr>.S.RequestReview();
                PlayerPrefs.SetInt(SydaTia.Game.Define.RATE_RECORD, -1);
                HideSelfWithAnim();
            });
            m_LaterBtn.onClick.AddListener(HideSelfWithAnim);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
