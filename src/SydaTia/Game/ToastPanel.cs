using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// A short message: args[0] is the text. The panel closes itself SHOW_TIME seconds after its
    /// last open.
    /// </summary>
    public class ToastPanel : AbstractPanel
    {
        private const float SHOW_TIME = 2f;

        [SerializeField]
        private Text m_ToastText;

        private float m_TimeLeft;

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_ToastText.text = (string)args[0];
            m_TimeLeft = SHOW_TIME;
        }

        private void Update()
        {
            m_TimeLeft -= Time.deltaTime;
            if (m_TimeLeft <= 0)
            {
                CloseSelfPanel();
            }
        }
    }
}
