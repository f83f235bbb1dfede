using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The loading screen, open from start until GameplayMgr closes it. Each
    /// OnUpdateLoadProgress adds its amount (0..1) to the progress shown as "Loading N%".
    /// </summary>
    public class LogoPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_ProgressText;

        private float m_Progress;

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            RegisterEvent(EventID.OnUpdateLoadProgress, OnUpdateLoadProgress);
            ShowProgress();
        }

        private void OnUpdateLoadProgress(int key, params object[] param)
        {
            m_Progress += (float)param[0];
            ShowProgress();
        }

        private void ShowProgress()
        {
            m_ProgressText.text = "Loading " + (int)Math.Round(m_Progress * 100) + "%";
        }
    }
}
