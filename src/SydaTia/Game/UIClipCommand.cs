using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows UIClipPanel with its clear window over a node of the screen while the step runs.
    /// Params: the node ("@path", a UINodeFinder) and the window's offset in y.
    /// </summary>
    public class UIClipCommand : AbstractGuideCommand
    {
        private IUINodeFinder m_Finder;
        private float m_YOffset;

        public override void SetParam(object[] param)
        {
            m_Finder = (IUINodeFinder)param[0];
            m_YOffset = float.Parse((string)param[1], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A node that is not on the screen gets no window; the step goes on without it.
        /// </summary>
        protected override void OnStart()
        {
            Transform node = m_Finder.FindNode(true);
            if (node == null)
            {
                Log.w("UIClipCommand: node not found");
                return;
            }
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.UIClipPanel, null, node, m_YOffset, Vector3.zero);
        }

        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.UIClipPanel);
        }
    }
}
